using System.Data;

namespace OBModel._02DataStandard.AuthorDataHandle
{
    /// <summary>The authors (OB_AuthorInfo): their standardising, profile import, ID checks and sub-marks.</summary>
    public class MD_StandardAuthorInfo : MD_OB
    {
        /// <summary>The page of authors read starts at this AuthorID.</summary>
        public int minAuthorID { get; set; }
        public string AuthorID { get; set; }
        public string TrueID { get; set; }
        /// <summary>The SET list of an author's update ("col='v'," fragments, trailing comma).</summary>
        public string UpdateSql { get; set; }
        public string FilePath { get; set; }
        /// <summary>A part of the profile file: its columns named by the 23 headers 作者ID…人物选择.</summary>
        public DataTable AuthorUpdateDate { get; set; }
        /// <summary>The caller's lookups: Short_Cn → CountryID, Constellation → ConstellationID, GenderName → Gender.</summary>
        public DataTable Country { get; set; }
        public DataTable Constellation { get; set; }
        public DataTable GenderData { get; set; }
        public int SupMarkID { get; set; }
    }
}
