using System.Data;

namespace OBModel
{
    /// <summary>The list of high-sale book IDs: one book (BookID), or the rows of a file (FilePath) to import (ImportData, column OB_BookID).</summary>
    public class MD_HighSaleNumBook : MD_OB
    {
        public string BookID { get; set; }
        public string FilePath { get; set; }
        public DataTable ImportData { get; set; }
    }
}
