namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat
{
    /// <summary>标签（Sys_MarkInfo）</summary>
    public class MD_MarkBaseInfo : MD_OB
    {
        public int MarkID { get; set; }
        /// <summary>null: not set; 0: a root mark.</summary>
        public int? SupMarkID { get; set; }
    }
}
