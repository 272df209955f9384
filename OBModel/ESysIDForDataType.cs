namespace OBModel
{
    /// <summary>The system a data row belongs to; the values are the SysID column of Sys_ControlInfo.</summary>
    public enum ESysIDForDataType { Book = 1, Asset = 2, OnSaleBook = 3, OnSaleAsset = 4 }
}
