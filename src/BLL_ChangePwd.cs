/*
 * Checks the old password against the logged-in user's and the new password against its
 * confirmation, calling BLL_GlbFunc.SetError on a mismatch, then runs the base update.
 */
using OBModel;

namespace PELTEZO
{
    public class BLL_ChangePwd : BLL_OB<MD_ChangePwd,OBDAL.DAL_ChangePwd>
    {
        public override int UpDate(MD_ChangePwd t)
        {
            if (t.oldPwd != BLL_GlbFunc.UserInfo.userPwd)
            {
                BLL_GlbFunc.SetError("旧密码错误！");
            }
            if (t.newPwd != t.confirmPwd)
            {
                BLL_GlbFunc.SetError("新密码与确认密码不一致！");
            }
            return base.UpDate(t);
        }
    }
}
