namespace OBModel
{
    /// <summary>Statistics of the suppliers' book-data tasks: one task (taskID), or by data date (bookDate "yyyyWW" or "yyyyWW-yyyyWW").</summary>
    public class MD_DataStatistics : MD_OB
    {
        public int taskID { get; set; }
        public bool submitTimeChk { get; set; }
        public string bookDate { get; set; } = "";
    }
}
