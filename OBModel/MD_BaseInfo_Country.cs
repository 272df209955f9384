/*
 * Adds a country name and a replacement text to MD_OB's members.
 */
namespace OBModel
{
    public class MD_BaseInfo_Country : MD_OB
    {
        public string CountryName { get; set; }
        public string ChangeToText { get; set; }
    }
}
