/*
 * Adds a table name and a sale date, both held as text, to MD_OB.
 */
namespace OBModel
{
    public class MD_InsideQueryBookCover : MD_OB
    {
        public string strTableName { get; set; }
        public string SaleDate { get; set; }
    }
}
