namespace OBModel._05NewBookStandard.NewBookAudit
{
    public class MD_StdTaskProcess : MD_OB
    {
        public int bookId { get; set; }
        /// <summary>The column of the book that a proposal writes.</summary>
        public string FieldName { get; set; }
        /// <summary>The new value as an SQL literal (quoted by the BLL).</summary>
        public string NewValue { get; set; }
    }
}
