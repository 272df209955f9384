namespace OBModel
{
    /// <summary>The on-sale calendar: a month (SaleDateMonth yyyyMM) with its date, and its weeks, each a period of dates (yyyyMMdd).</summary>
    public class MD_OnSaleDateSet : MD_OB
    {
        public string Month { get; set; }
        public int Week { get; set; }
        public int SaleDateMonth { get; set; }
        public int SaleDateBegin { get; set; }
        public int SaleDateEnd { get; set; }
    }
}
