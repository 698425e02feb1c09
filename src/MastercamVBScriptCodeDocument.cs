/*
 * Creates code documents tagged with the MastercamVBScript language key, either new or built from
 * an existing one.
 */
namespace Editor.Models
{
    public class MastercamVBScriptCodeDocument : CodeDocument
    {
        public MastercamVBScriptCodeDocument() : base(LanguageKey.MastercamVBScript)
        {

        }

        /// <summary>
        /// Adds no state of its own, so copying is left entirely to the base constructor.
        /// </summary>
        public MastercamVBScriptCodeDocument(MastercamVBScriptCodeDocument codeDocument) : base(codeDocument)
        {

        }
    }
}
