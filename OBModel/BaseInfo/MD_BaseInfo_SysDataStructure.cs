/*
 * Gives MD_OB a distinct type name without adding any members.
 */
namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_SysDataStructure : MD_OB
    {
    }
}
