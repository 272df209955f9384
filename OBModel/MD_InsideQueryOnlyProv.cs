/*
 * Adds a string sale date and table name to MD_OB's members.
 */
namespace OBModel
{
    public class MD_InsideQueryOnlyProv : MD_OB
    {
        public string SaleDate { get; set; }
        public string strTableName { get; set; }
    }
}
