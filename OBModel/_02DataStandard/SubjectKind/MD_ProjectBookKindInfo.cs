namespace OBModel._02DataStandard.SubjectKind
{
    /// <summary>A book of the project and its project kind.</summary>
    public class MD_ProjectBookKindInfo : MD_OB
    {
        public string BookID { get; set; }
        public string ProKindID { get; set; }
    }
}
