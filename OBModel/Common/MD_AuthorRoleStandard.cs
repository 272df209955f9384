namespace OBModel.Common
{
    /// <summary>The author-role rules (read as a whole) and a book's author-role flag.</summary>
    public class MD_AuthorRoleStandard : MD_OB
    {
        public string BookID { get; set; }
        public int AuthorRoleFlag { get; set; }
    }
}
