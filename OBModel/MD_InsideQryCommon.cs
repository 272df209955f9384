namespace OBModel
{
    /// <summary>库内查询的公用值</summary>
    public class MD_InsideQryCommon
    {
        /// <summary>The current task: the one whose result table was last built.</summary>
        public static int TaskID { get; set; }
    }
}
