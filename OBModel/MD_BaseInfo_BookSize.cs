/*
 * Adds a numeric book-size ID and its text to MD_OB's members.
 */
namespace OBModel
{
    public class MD_BaseInfo_BookSize : MD_OB
    {
        public int bookSizeID { get; set; }
        public string bookSize { get; set; }
    }
}
