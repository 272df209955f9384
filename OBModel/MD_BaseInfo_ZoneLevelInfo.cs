/*
 * Adds a numeric zone-level ID and its text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_ZoneLevelInfo : MD_OB
    {
        public int zonelevelID { get; set; }
        public string zonelevel { get; set; }
    }
}
