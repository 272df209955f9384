/*
 * Adds a numeric dealer ID and a dealer name to MD_OB's members.
 */
namespace OBModel
{
    public class MD_BaseInfo_NewOBDealer : MD_OB
    {
        public int DealerID { get; set; }
        public string DealerName { get; set; }
    }
}
