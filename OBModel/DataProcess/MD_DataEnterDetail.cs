namespace OBModel.DataProcess
{
    /// <summary>A pre-entered book entered into the library, and its cover record.</summary>
    public class MD_DataEnterDetail : MD_OB
    {
        /// <summary>The pre-entered book; after the entry, the new library book.</summary>
        public int bookId { get; set; }
        public string userId { get; set; }
        /// <summary>Result of the entry: 0 entered, 1 book not found, 2 no publisher, 9 failure.</summary>
        public int retV { get; set; }
        /// <summary>The source file's id; for the cover record, its yyyyMMdd folder.</summary>
        public int sysId { get; set; }
        public string filename { get; set; }
        public int supId { get; set; }
        /// <summary>The cover's source file id.</summary>
        public int isAudit { get; set; }
        /// <summary>The cover's source book id.</summary>
        public int isImport { get; set; }
    }
}
