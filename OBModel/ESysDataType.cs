namespace OBModel
{
    /// <summary>The kind of data a job works on (sales, on-shelf, books, reprints, weekly sales, local).</summary>
    public enum ESysDataType { 销售数据, Store, 图书, 重印, 周销数据, Local }
}
