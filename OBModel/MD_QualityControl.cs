namespace OBModel
{
    /// <summary>The files of a bookstore group's task of a sale date, downloaded for quality control.</summary>
    public class MD_QualityControl : MD_OB
    {
        public string SaleRoomID { get; set; }
        public string SalesRoomGroupID { get; set; }
        public string SaleDate { get; set; }
        public ESysDataType SysDataType { get; set; }
    }
}
