namespace OBModel
{
    public static class ModelEnumType
    {
        public static class SysDataType
        {
            public const ESysDataType 库存 = ESysDataType.Store;
        }
    }

    /// <summary>The system a bookstore's files come from (the "W" and "M" in their names).</summary>
    public enum ESysType { 网络版, 图书网 }
}
