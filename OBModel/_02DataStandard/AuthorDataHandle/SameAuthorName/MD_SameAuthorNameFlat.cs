namespace OBModel._02DataStandard.AuthorDataHandle.SameAuthorName
{
    /// <summary>The authors' sales in a period, and the runs that extract authors for the same-name analysis.</summary>
    public class MD_SameAuthorNameFlat : MD_OB
    {
        /// <summary>A sale date, or "begin-end" (yyyyMMdd).</summary>
        public string saleDate { get; set; }
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
        public string creator { get; set; }
        public int extractAuthorCount { get; set; }
        public int extractId { get; set; }
        public int AuthorID { get; set; }
    }
}
