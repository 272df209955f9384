/*
 * Existence checks for positive kinds: command 1 matches positiveExceptNum, command 2
 * positiveExceptName, each selecting 1 only for a matching row; unlike the negative-kind name
 * check, this one does not also search BaseInfo_Except.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_PositiveExcept : DAL_OB<MD_BaseInfo_PositiveExcept>
    {
        public override object Scalar(MD_BaseInfo_PositiveExcept md)
        {
            switch (md.CmdType)
            {
                case 1: // the kind of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PositiveExcept WHERE positiveExceptNum = @positiveExceptNum", md);
                case 2: // the kind of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PositiveExcept WHERE positiveExceptName = @positiveExceptName", md);
            }
            return base.Scalar(md);
        }
    }
}
