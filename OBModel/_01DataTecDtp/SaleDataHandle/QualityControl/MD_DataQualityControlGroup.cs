namespace OBModel._01DataTecDtp.SaleDataHandle.QualityControl
{
    /// <summary>A data station's (group's) task of a sale date: the files its sales rooms sent.</summary>
    public class MD_DataQualityControlGroup : MD_OB
    {
        public ESysDataType SysDataType { get; set; }
        /// <summary>The letter of the system in the local file names (M, W, …).</summary>
        public string SysFlag { get; set; }
        public int GroupID { get; set; }
        public int SaleDate { get; set; }
        public int sysId { get; set; }
        public string WriteLogContent { get; set; }
        public int StatusID { get; set; }
    }
}
