using System.Collections.Generic;

namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    /// <summary>目标类型：图书、作者、生产资料</summary>
    public enum MarkOf
    {
        图书,
        作者,
        生产资料
    }

    /// <summary>批量加标签</summary>
    public class MD_BookAuthorMark : MD_OB
    {
        public string SupMarkID { get; set; }
        /// <summary>目标id串，逗号分割</summary>
        public string XXID { get; set; }
        /// <summary>标签id串，逗号分割</summary>
        public string MarkID { get; set; }
        public MarkOf MarkOf { get; set; }
        /// <summary>Set by the DAL: the marks added to each target.</summary>
        public Dictionary<string, int> InsCnt { get; set; }
        /// <summary>Set by the DAL: the prize marks added, for the targets that got any.</summary>
        public Dictionary<string, int> PrizeCnt { get; set; }
    }
}
