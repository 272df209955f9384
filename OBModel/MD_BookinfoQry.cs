namespace OBModel
{
    /// <summary>A batch of books (bookid: "3,7") and the status (bookType) they are given.</summary>
    public class MD_BookinfoQry : MD_OB
    {
        public int bookType { get; set; }
        public string bookid { get; set; } = "";
    }
}
