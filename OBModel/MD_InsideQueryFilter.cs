/*
 * Adds a field name and a table name, both as text, to MD_OB.
 */
namespace OBModel
{
    public class MD_InsideQueryFilter : MD_OB
    {
        public string Field { get; set; }
        public string TableName { get; set; }
    }
}
