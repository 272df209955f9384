namespace OBModel.Enum
{
    /// <summary>What failed to reach the warehousing system (入库系统): the book's details or its cover.</summary>
    public enum SendFaildType { Book, Cover }
}
