/*
 * Adds two order-column strings to the inherited command and condition.
 */
namespace OBModel
{
    public class MD_InsideQuerySetOrder : MD_OB
    {
        public string strColOrder { get; set; }
        public string strColOrderName { get; set; }
    }
}
