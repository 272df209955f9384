using System.Data;

namespace OBModel._02DataStandard.SubjectKind
{
    /// <summary>数据提取任务: Buffer the books to extract, BookIDs a batch of them ("0,12,15").</summary>
    public class MD_ProjectBookExtract : MD_OB
    {
        public DataTable Buffer { get; set; }
        public string BookIDs { get; set; }
    }
}
