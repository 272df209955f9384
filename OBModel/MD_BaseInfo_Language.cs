/*
 * Adds a single language-name text to the members inherited from MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_Language : MD_OB
    {
        public string languageName { get; set; }
    }
}
