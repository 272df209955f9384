/*
 * Adds one integer, existBookID, to the members inherited from MD_OB.
 */
namespace OBModel
{
    public class MD_BookDealerView : MD_OB
    {
        public int existBookID { get; set; }
    }
}
