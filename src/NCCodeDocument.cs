/*
 * A document preset to the NC language that also carries an NC configuration string. The
 * configuration is not part of the binary data and does not count as a modification, because its
 * setter only raises PropertyChanged.
 */
using MastercamExtensions.ImportExport.Serialization.Binary;
using System;

namespace Editor.Models
{
    public class NCCodeDocument : CodeDocument
    {
        private String ncConfiguration = null;

        public NCCodeDocument()
            : base(LanguageKey.NC)
        {
        }

        public NCCodeDocument(NCCodeDocument codeDocument)
            : base(codeDocument)
        {
            // A null argument throws ArgumentNullException in the base constructor before this
            // line reads it.
            this.ncConfiguration = codeDocument.ncConfiguration;
        }


        public string NCConfiguration
        {
            get { return this.ncConfiguration; }
            set
            {
                if (this.ncConfiguration != value)
                {
                    this.ncConfiguration = value;
                    this.RaisePropertyChanged(nameof(this.NCConfiguration));
                }
            }
        }
    }
}
