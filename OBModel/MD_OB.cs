namespace OBModel
{
    /// <summary>Base of every model: the command the DAL runs and the caller's condition fragment.</summary>
    public class MD_OB
    {
        public int CmdType { get; set; }
        /// <summary>A WHERE fragment (or ORDER BY) appended as it is to the DAL's query.</summary>
        public string sqlCondition { get; set; }
    }
}
