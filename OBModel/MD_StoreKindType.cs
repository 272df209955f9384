/*
 * Adds StoreKindTypeID and StoreKindID, both held as strings, to MD_OB.
 */
namespace OBModel
{
    public class MD_StoreKindType : MD_OB
    {
        public string StoreKindTypeID { get; set; }
        public string StoreKindID { get; set; }
    }
}
