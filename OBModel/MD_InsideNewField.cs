/*
 * Adds a table name and a field name, both as text, to MD_OB.
 */
namespace OBModel
{
    public class MD_InsideNewField : MD_OB
    {
        public string strTableName { get; set; }
        public string strField { get; set; }
    }
}
