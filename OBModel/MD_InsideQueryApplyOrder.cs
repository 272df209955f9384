/*
 * Adds one integer, a column-order ID, to the members inherited from MD_OB.
 */
namespace OBModel
{
    public class MD_InsideQueryApplyOrder : MD_OB
    {
        public int ColOrderID { get; set; }
    }
}
