/*
 * Languages a document can be tagged with. CodeDocument defaults to Text, NCCodeDocument uses NC,
 * and PostCodeDocument uses MPNET.
 */
namespace Editor.Models
{
    public enum LanguageKey
    {
        Assembly,
        Batch,
        Bookmark,
        CSharp,
        CSS,
        Debug,
        FindResults,
        GenericAPT,
        Heidenhain,
        HTML,
        INI,
        Java,
        JScript,
        LOG,
        LUA,
        MSIL,
        MPNET,
        MP,
        NC,
        Pascal,
        Perl,
        PHP,
        PowerShell,
        Python,
        SQL,
        Text,
        VisualBasic,
        XAML,
        XML,
        MastercamVBScript
    }
}
