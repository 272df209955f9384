/*
 * Subclasses MD_OB with an empty body, so every member is inherited.
 */
namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_ZoneExceptional : MD_OB
    {
    }
}
