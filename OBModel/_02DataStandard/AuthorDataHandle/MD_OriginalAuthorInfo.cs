using System.Data;

namespace OBModel._02DataStandard.AuthorDataHandle
{
    /// <summary>
    /// The books' author, translator and illustrator text: its clean-up (old → new value records) and
    /// its split into one record per person, from which the authors are built.
    /// </summary>
    public class MD_OriginalAuthorInfo : MD_OB
    {
        /// <summary>The standardised books are read too (the only value sent: every book is read).</summary>
        public bool ContainStandardBook { get; set; }
        /// <summary>The size of a batch of books, read after MaxBookID.</summary>
        public int TopN { get; set; }
        public int MaxBookID { get; set; }
        /// <summary>The batch's book IDs, comma-terminated ("12,15,").</summary>
        public string BookIDs { get; set; }
        public int BookID { get; set; }
        /// <summary>false: the insert buffers one row; true: the buffered rows go to the database.</summary>
        public bool CopyToDB { get; set; }
        public string FieldName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string Remark { get; set; }
        /// <summary>The batch of books' author fields being split.</summary>
        public DataTable OB_BookInfo_AuthorInfo { get; set; }
        public string AuthorName { get; set; }
        public string Author_E { get; set; }
        public int CountryID { get; set; }
        public string AuthorIntroduction { get; set; }
        /// <summary>0 author, 1 translator, 2 illustrator.</summary>
        public int AuthorType { get; set; }
        public int SortID { get; set; }
    }
}
