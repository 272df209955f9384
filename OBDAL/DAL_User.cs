/*
 * CmdType 1 reads a user with the department, CmdType 2 the menu from DAL_GlbFunc, and any other
 * CmdType falls back to DAL_OB's select on table User.
 */
using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_User : DAL_OB<MD_User>
    {
        public override DataTable GetDataTable(MD_User md)
        {
            switch (md.CmdType)
            {
                case 1: // the user with this id or name, and the department
                    // The LEFT JOIN keeps a user with no matching department, leaving dept_name
                    // null. Because of the OR, two different users can both match.
                    return DAL_GlbVar.GetDataTable(@"SELECT u.User_Id, u.User_Name, u.user_pwd, d.dept_name, u.dept_id
                        FROM Sys_User u LEFT JOIN Sys_Dept d ON d.dept_id = u.dept_id
                        WHERE u.User_Id = @userID OR u.User_Name = @userName", md);
                case 2: // the user's menu
                    return DAL_GlbFunc.GetMenuList(md);
            }
            return base.GetDataTable(md);
        }
    }
}
