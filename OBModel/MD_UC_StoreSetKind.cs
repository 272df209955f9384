/*
 * Adds an integer StoreSetKindID to the inherited command and condition.
 */
namespace OBModel
{
    public class MD_UC_StoreSetKind : MD_OB
    {
        public int StoreSetKindID { get; set; }
    }
}
