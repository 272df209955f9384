/*
 * Extends MD_OB with the settable string properties Kind and KindVoidName.
 */
namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_OBKindInfo : MD_OB
    {
        public string Kind { get; set; }
        public string KindVoidName { get; set; }
    }
}
