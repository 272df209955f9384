namespace OBModel._02DataStandard.AuthorDataHandle.SameAuthorName
{
    /// <summary>The commands of DAL_SameAuthorNameFlat.</summary>
    public class CmdType
    {
        /// <summary>Prepares the authors' sales of the period.</summary>
        public const int BMDProc = 1;
        /// <summary>The authors' sales of the period.</summary>
        public const int BMD = 2;
        public const int InsertSameAuthorExtractInfo = 3;
        public const int InsertSameAuthor = 4;
    }
}
