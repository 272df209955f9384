/*
 * Gives MD_OB a distinct type name without adding any members.
 */
namespace OBModel.DataProcess
{
    public class MD_PositiveDataStatistic : MD_OB
    {
    }
}
