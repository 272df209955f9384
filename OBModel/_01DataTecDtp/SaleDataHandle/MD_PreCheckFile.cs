namespace OBModel._01DataTecDtp.SaleDataHandle
{
    /// <summary>The check of a group's files before pre-import.</summary>
    public class MD_PreCheckFile : MD_OB
    {
        public ESysDataType SysDataType { get; set; }
        public int SalesRoomGroupID { get; set; }
        public string FieldName_File { get; set; }
    }
}
