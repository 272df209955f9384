using System.Data;

namespace OBModel._02DataStandard.SubjectKind
{
    /// <summary>The project's keyword rules; ImportData: a part of the file (分类ID, 关键词, 优先级, 包含类型).</summary>
    public class MD_ProjectKindMapInfo : MD_OB
    {
        public string FilePath { get; set; }
        public DataTable ImportData { get; set; }
    }
}
