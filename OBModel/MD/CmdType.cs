namespace OBModel.MD
{
    /// <summary>Commands of the book entry (BLL_DataEnterDetail); apart from OBSystem2014.Core.Entity.CmdType, which the same DAL also takes.</summary>
    public static class CmdType
    {
        /// <summary>Enters a pre-entered book into the library.</summary>
        public const int Insert = 101;
    }
}
