/*
 * Adds one integer task ID to the members inherited from MD_OB.
 */
namespace OBModel
{
    public class MD_InsideQueryHistory : MD_OB
    {
        public int TaskID { get; set; }
    }
}
