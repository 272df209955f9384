/*
 * Adds a numeric series ID and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_Series : MD_OB
    {
        public int SeriesID { get; set; }
        public string SeriesName { get; set; }
    }
}
