/*
 * Checks whether an author exception with a given number or name already exists, while any other
 * command goes to the DAL_OB base.
 */
using OBSystem2014.Core.Entity;
using OBModel._02DataStandard.AuthorDataHandle;

namespace OBDAL._02DataStandard.AuthorDataHandle
{
    public class DAL_AuthorExcept : DAL_OB<MD_AuthorExcept>
    {
        public override object Scalar(MD_AuthorExcept md)
        {
            switch (md.CmdType)
            {
                case EnumCmdType.ExistsExceptNum: // the exception of this number
                    // The query returns 1 for a match and no row at all when none exists.
                    return DAL_GlbVar.Scalar("SELECT 1 FROM AuthorExcept WHERE ExceptNum = @ExceptNum", md);
                case EnumCmdType.ExistsExceptName: // the exception of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM AuthorExcept WHERE ExceptName = @ExceptName", md);
            }
            return base.Scalar(md);
        }
    }
}
