/*
 * Adds a numeric kind ID and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_OneISBNMuchPriceKind : MD_OB
    {
        public int kindID { get; set; }
        public string kindName { get; set; }
    }
}
