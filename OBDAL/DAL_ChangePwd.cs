using OBModel;

namespace OBDAL
{
    public class DAL_ChangePwd : DAL_OB<MD_ChangePwd>
    {
        /// <summary>Sets the logged-in user's password to newPwd, in the database and in the session.</summary>
        public override int Update(MD_ChangePwd md)
        {
            int count = DAL_GlbVar.ExecuteNonQuery("UPDATE Sys_User SET user_pwd = @newPwd WHERE User_Id = @userID",
                new { md.newPwd, DAL_GlbVar.UserInfo.userID });
            DAL_GlbVar.UserInfo.userPwd = md.newPwd;
            return count;
        }
    }
}
