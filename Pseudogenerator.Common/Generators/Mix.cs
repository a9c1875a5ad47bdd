/*
 * Base for the mixing generators. It gives them a Green instance g that is created on first read
 * with the m and k current at that moment. Later changes to m or k reach g only when a subclass
 * assigns a new one.
 */
using Pseudogenerator.Common.Generators.Core;

namespace Pseudogenerator.Common.Generators
{
    public abstract class Mix : MethodBase
    {
        private Green _g;

        public uint k { get; set; }

        protected Green g
        {
            get
            {
                if (_g == null)
                {
                    g = new Green()
                    {
                        m = this.m,
                        k = this.k
                    };
                }
                return _g;
            }
            set
            {
                _g = value;
            }
        }
    }
}
