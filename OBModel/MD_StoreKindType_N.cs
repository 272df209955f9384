/*
 * Same two string IDs as MD_StoreKindType, in a separate model class.
 */
namespace OBModel
{
    public class MD_StoreKindType_N : MD_OB
    {
        public string StoreKindTypeID { get; set; }
        public string StoreKindID { get; set; }
    }
}
