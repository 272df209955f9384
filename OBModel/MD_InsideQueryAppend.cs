/*
 * Holds an inside query's settings on top of MD_OB: task ID, read-only switch, dealer type, kind
 * and zone levels, a new flag, two table names, version and series.
 */
namespace OBModel
{
    public class MD_InsideQueryAppend : MD_OB
    {
        public bool IsReadOnly { get; set; }
        public int TaskID { get; set; }
        public int DealerType { get; set; }
        public int KindLevel { get; set; }
        public int ZoneLevel { get; set; }
        public bool blNewFlag { get; set; }
        public string strTable { get; set; }
        public string strFromTableName { get; set; }
        public int Version { get; set; }
        public int Series { get; set; }
    }
}
