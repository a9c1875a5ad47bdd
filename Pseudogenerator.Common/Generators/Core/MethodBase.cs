/*
 * Holds the state every generator shares: seed x0, modulus m, and the current index and value that
 * Next advances. On its first call after a reset, Next returns x0 at index 0; each later call runs
 * the subclass's GetNextValue. ResetActualValue must run before a new sequence is walked.
 */
using System.Collections.Generic;

namespace Pseudogenerator.Common.Generators.Core
{
    public abstract class MethodBase
    {
        private bool Started = false;
        protected uint ActualIndex = 0;
        private uint _ActualValue = 0;

        public uint ActualValue
        {
            get
            {
                return _ActualValue;
            }
            private set
            {
                _ActualValue = value;
            }
        }

        public uint x0 { get; set; }
        public uint m { get; set; }

        public abstract bool CanGenerateNext { get; }

        public void ResetActualValue()
        {
            this.ActualIndex = 0;
            this.ActualValue = 0;
            this.Started = false;
        }

        /// <summary>
        /// When CanGenerateNext is false the state is left as it is and x0 is returned.
        /// </summary>
        public uint Next()
        {
            if (this.CanGenerateNext)
            {
                if (ActualValue == 0 && !Started)
                {
                    ActualValue = x0;
                    Started = true;
                    ActualIndex = 0;
                    return ActualValue;
                }
                ActualIndex++;
                ActualValue = this.GetNextValue();
                return ActualValue;
            }
            return x0;
        }
        public abstract uint GetNextValue();
        public abstract List<RandomNumber> GetFullList();
    }
}
