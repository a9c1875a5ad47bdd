/*
 * Exposes an Importer model's source text x0 to a bound view, using the same write-through pattern
 * as the other workspaces. A change updates the model, raises notification and refreshes the GUI.
 * Errors flags an empty source, and running is gated by the model's CanGenerateNext and the base
 * class's InWorkProgress.
 */
using Pseudogenerator.Common.Generators;
using Pseudogenerator.Common.ViewModels.Core;
using System.Collections.Generic;

namespace Pseudogenerator.Common.ViewModels
{
    public class ImporterViewModel : WorkSpaceViewModel<Importer>
    {
        Importer _ModeloActual;


        public ImporterViewModel()
        {
            ModeloActual = new Importer();
        }

        public string x0
        {
            get { return ModeloActual.x0; }
            set
            {
                // Uses string equality, so setting the same text again triggers no notification or
                // refresh.
                if (ModeloActual.x0 == value)
                    return;
                ModeloActual.x0 = value;
                base.OnPropertyChanged("x0");
                this.RefreshGUI();
            }
        }

        public override bool CanRun
        {
            get { return !InWorkProgress && ModeloActual.CanGenerateNext; }
        }

        public override Importer ModeloActual
        {
            get
            {
                if (_ModeloActual == null)
                    _ModeloActual = new Importer();
                return _ModeloActual;
            }
            set
            {
                // A null model is ignored. Otherwise only x0 is copied into the existing instance
                // before the clear command runs.
                if (value == null)
                    return;
                this.x0 = value.x0;
                ClearCommand.Execute(null);
            }
        }


        public override string Title
        {
            get { return "Importador de texto"; }
        }

        public override IEnumerable<string> Errors
        {
            get
            {
                // Null, empty or whitespace-only text such as "   " produces the single error
                // message.
                if(string.IsNullOrWhiteSpace(x0))
                    yield return "Debe establecer el texto de origen de importacion 'x0'";
            }
        }

        public override IEnumerable<string> Recommendations
        {
            get { return new List<string>(); }
        }

        /// <summary>
        /// Left empty, so this workspace adds no entries to Preloads.
        /// </summary>
        protected override void AddPreload()
        {
           
        }
    }
}
