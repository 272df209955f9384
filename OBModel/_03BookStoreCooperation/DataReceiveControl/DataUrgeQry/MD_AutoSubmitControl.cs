namespace OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry
{
    /// <summary>自动提交数据控制表</summary>
    public class MD_AutoSubmitControl : MD_OB
    {
        /// <summary>The system's flag, part of the drop folder's name (SalesRoomData&lt;SysFlag&gt;).</summary>
        public string SysFlag { get; set; }
        public ESysDataType SysDataType { get; set; }
        public int SaleDate { get; set; }
    }
}
