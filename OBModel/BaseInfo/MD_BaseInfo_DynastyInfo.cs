/*
 * Extends MD_OB with the settable string properties Dynasty and ChangeToText.
 */
namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_DynastyInfo : MD_OB
    {
        public string Dynasty { get; set; }
        public string ChangeToText { get; set; }
    }
}
