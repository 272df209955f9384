namespace OBModel
{
    /// <summary>
    /// The kind of data a bookstore sends: sales (销售数据, also named 图书 and Local: files without
    /// "S") and stock on the shelves (Store, also named 重印: files with "S"); 周销数据 the weekly sales.
    /// Every sales kind is below ModelEnumType.SysDataType.库存.
    /// </summary>
    public enum ESysDataType
    {
        销售数据 = 0,
        图书 = 销售数据,
        Local = 销售数据,
        周销数据 = 1,
        Store = 2,
        重印 = Store
    }
}
