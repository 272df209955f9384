/*
 * Adds string KindTypeID and KindID to the inherited command and condition.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.BaseInfo
{
    public class MD_StoreKindWeb : MD_OB
    {
        public string KindTypeID { get; set; }
        public string KindID { get; set; }
    }
}
