/*
 * Adds two integers, a dealer type and a dealer label, to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_Dealer : MD_OB
    {
        public int dealerType { get; set; }
        public int dealerLabel { get; set; }
    }
}
