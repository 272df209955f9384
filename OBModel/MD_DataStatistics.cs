namespace OBModel
{
    /// <summary>Statistics of the suppliers' data tasks: one task (taskID), or by data date (bookDate "yyyyMM" or "yyyyMM-yyyyMM").</summary>
    public class MD_DataStatistics : MD_OB
    {
        public int taskID { get; set; }
        public bool submitTimeChk { get; set; }
        public string bookDate { get; set; } = "";
    }
}
