namespace OBModel
{
    /// <summary>A supplier's data task (上架通知) while it is committed, with one of its files, and the supplier's "new books of this week not arrived" notice.</summary>
    public class MD_FileCommit : MD_OB
    {
        public int sysId { get; set; }
        public int supId { get; set; }
        public long fileByte { get; set; }
        /// <summary>The task's local files, comma-joined.</summary>
        public string fileNames { get; set; }
        public string fileExt { get; set; }
        public int fileNum { get; set; }
        /// <summary>For example "1.23(MB)".</summary>
        public string fileSize { get; set; }
        /// <summary>The file's letter on the server ("" for a task of one file).</summary>
        public string fileId { get; set; }
        /// <summary>20 committed, 999 failed or cancelled.</summary>
        public int statusID { get; set; }
        /// <summary>The task's remark, or the notice's description.</summary>
        public string prophaseRemark { get; set; }
    }
}
