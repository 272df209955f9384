namespace OBModel
{
    /// <summary>A sales comparison table (对比表): the top-N books of a kind at its first sale date, their sales at each later date.</summary>
    public class MD_CompareTable : MD_OB
    {
        public string ContrastID { get; set; }
        public string EndDate { get; set; }
        public string KindID { get; set; }
        public string Comment { get; set; }
        public int IntSaleDate { get; set; }
        public int TopN { get; set; }
        public bool blFirstBuild { get; set; }
    }
}
