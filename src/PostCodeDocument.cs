/*
 * MPNET document type that is binary serializable under its own identifier and reuses the
 * CodeDocument data layout.
 */
using MastercamExtensions.ImportExport.Serialization.Binary;

namespace Editor.Models
{
    [BinarySerializable("DA94593E-59C8-4C1B-ADDF-FE2DE275C3FD")]
    public class PostCodeDocument : CodeDocument
    {
        public PostCodeDocument()
            : base(LanguageKey.MPNET)
        {
        }

        public PostCodeDocument(PostCodeDocument codeDocument)
            : base(codeDocument)
        {
        }

        protected PostCodeDocument(BinaryDeserializationInfo serializationInfo)
            : base(serializationInfo)
        {
            // Replaces whatever language the stored data held with MPNET. This setter does not
            // mark the document modified.
            LanguageKey = LanguageKey.MPNET;
        }
    }
}
