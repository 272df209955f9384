/*
 * Adds a numeric dealer type and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_DealerType : MD_OB
    {
        public int dealerType { get; set; }
        public string dealerTypeName { get; set; }
    }
}
