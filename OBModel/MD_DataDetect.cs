namespace OBModel
{
    /// <summary>A supplier's tasks of a data date; a batch of books (bookIds: "1,2,3") whose flag column field is set to batFlag.</summary>
    public class MD_DataDetect : MD_OB
    {
        public string bookDate { get; set; }
        public int supId { get; set; }
        public int batFlag { get; set; }
        public string field { get; set; }
        public string bookIds { get; set; } = "";
    }
}
