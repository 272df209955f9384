/*
 * Adds a numeric dealer label and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_DealerLabel : MD_OB
    {
        public int dealerLabel { get; set; }
        public string dealerLabelName { get; set; }
    }
}
