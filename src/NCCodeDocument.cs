using MastercamExtensions.ImportExport.Serialization.Binary;
using System;

namespace Editor.Models
{
    /// <summary>
    /// Starts with the NC language; NCConfiguration starts null.
    /// </summary>
    public class NCCodeDocument : CodeDocument
    {
        private String ncconfiguration = null;

        public NCCodeDocument()
            : base(LanguageKey.NC)
        {
        }

        public NCCodeDocument(NCCodeDocument codeDocument)
            : base(codeDocument)
        {
            // A null argument has already thrown ArgumentNullException in the base constructor.
            this.ncconfiguration = codeDocument.ncconfiguration;
        }


        public string NCConfiguration
        {
            get { return this.ncconfiguration; }
            set
            {
                // This bypasses SetProperty, so a change notifies but never marks the document
                // modified.
                if (this.ncconfiguration != value)
                {
                    this.ncconfiguration = value;
                    this.RaisePropertyChanged(nameof(this.NCConfiguration));
                }
            }
        }
    }
}
