namespace OBModel._09AdvancedBook.Collect
{
    /// <summary>An advanced-book collection task and, while it is committed, one of its files.</summary>
    public class MD_AB_FileInfo : MD_OB
    {
        public int sysId { get; set; }
        /// <summary>The task's local files, comma-joined.</summary>
        public string FileNames { get; set; }
        public string FileExt { get; set; }
        public int FileNum { get; set; }
        public long FileByte { get; set; }
        /// <summary>For example "3.00(MB)".</summary>
        public string FileSize { get; set; }
        /// <summary>The file's letter on the server ("" for a task of one file).</summary>
        public string FileId { get; set; }
        /// <summary>20 committed, 999 failed.</summary>
        public int StatusID { get; set; }
        public string ProphaseRemark { get; set; }
        public string UserID { get; set; }
        /// <summary>The folder the downloaded files go to, ending with a separator.</summary>
        public string SaveFilePathDic { get; set; }
    }
}
