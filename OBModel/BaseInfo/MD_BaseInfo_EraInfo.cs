/*
 * Extends MD_OB and declares no members of its own.
 */
namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_EraInfo : MD_OB
    {
    }
}
