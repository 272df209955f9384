/*
 * Pairs a text to find with the text that replaces it, alongside MD_OB's members.
 */
namespace OBModel.BaseInfo
{
    public class MD_KeywordToReplace : MD_OB
    {
        public string ToReplace { get; set; }
        public string Replacement { get; set; }
    }
}
