/*
 * Six grammatical cases, from Nominative to Prepositional, for report text.
 */
namespace Service.Utils.Report
{
    public enum TextCase
    {
        Nominative,
        Genitive,
        Dative,
        Accusative,
        Instrumental,
        Prepositional
    }
}
