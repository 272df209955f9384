/*
 * Binds MD_InsideMarkSelect to DAL_OB and adds or overrides no member.
 */
using OBModel._06InternalQry.InternalQry;

namespace OBDAL._06InternalQry.InternalQry.Child
{
    public class DAL_InsideMarkSelect : DAL_OB<MD_InsideMarkSelect>
    {
    }
}
