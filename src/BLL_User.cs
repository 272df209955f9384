/*
 * Logs a user in and loads the user's menu. GetUserInfo queries with the md model and CmdType 1.
 * It returns 1 when no row comes back, 2 when the stored password differs from md.userPwd, and 0
 * after passing the built user to BLL_GlbFunc.SetUserInfo. GetUserMenuList then runs query type 2
 * for the stored user's ID.
 */
using System.Data;
using System.Data.SqlClient;
using OBSystem2014.Core.BLLIntf;
using OBDAL;
using OBModel;

namespace PELTEZO
{
    public class BLL_User : BLL_OB<MD_User, DAL_User>
    {
        public MD_User md = new MD_User();
        public int GetUserInfo()
        {
            md.CmdType =1;
            DataTable dtUser = GetDataTable(md);

            if (dtUser == null || dtUser.Rows.Count == 0)
            { return 1; }

            MD_User user = new MD_User(dtUser.Rows[0]["User_Id"].ToString(),
            dtUser.Rows[0]["User_Name"].ToString(), dtUser.Rows[0]["user_pwd"].ToString(),
            dtUser.Rows[0]["dept_name"].ToString());
            int deptId = 0;
            // When dept_id does not parse as an integer, Dept_ID is left unset on the user.
            if (int.TryParse(dtUser.Rows[0]["dept_id"].ToString(), out deptId))
            {
                user.Dept_ID = deptId;
            }
            user.UserID_09 = user.userID;
            if (user == null)
            {
                return 1;
            }
            else
            {
                if (this.md.userPwd != user.userPwd)
                    return 2;
                BLL_GlbFunc.SetUserInfo(user);
                return 0;
            }
        }

        public DataTable GetUserMenuList()
        {
            md.CmdType = 2;
            md.userID = BLL_GlbFunc.UserInfo.userID;
            return GetDataTable(md);
        }
    }
}
