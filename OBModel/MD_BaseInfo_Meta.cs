/*
 * Adds a value text and the name of its field to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_Meta : MD_OB
    {
        public string fvalue { get; set; }
        public string fieldName { get; set; }
    }
}
