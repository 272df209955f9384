using System.Data;

namespace OBModel._02DataStandard.SubjectKind
{
    /// <summary>A kind of the project's kind tree; ImportData: a part of the file (分类ID, 分类名称, 上级分类ID, 上级分类名称).</summary>
    public class MD_ProjectKindInfo : MD_OB
    {
        public string KindID { get; set; }
        public string KindName { get; set; }
        public string FilePath { get; set; }
        public DataTable ImportData { get; set; }
    }
}
