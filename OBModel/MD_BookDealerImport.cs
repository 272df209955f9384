namespace OBModel
{
    /// <summary>One row of a dealer spreadsheet: the book (ISBN, its 12-digit key and price) and its dealer.</summary>
    public class MD_BookDealerImport : MD_OB
    {
        public string ISBN { get; set; }
        public string ISBN12 { get; set; }
        public double 定价 { get; set; }
        public string 书名 { get; set; }
        public string 作者 { get; set; }
        public int 书商ID { get; set; }
    }
}
