/*
 * Adds one integer, SupMarkID, to the members inherited from MD_OB.
 */
namespace OBModel
{
    public class MD_BookRankList : MD_OB
    {
        public int SupMarkID { get; set; }
    }
}
