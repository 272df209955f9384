/*
 * Holds a user's ID, name, password, department name, Dept_ID and UserID_09; the four-argument
 * constructor sets the first four strings, leaving Dept_ID 0 and UserID_09 null.
 */
namespace OBModel
{
    public class MD_User : MD_OB
    {
        public MD_User()
        {
        }

        public MD_User(string userId, string userName, string userPwd, string deptName)
        {
            this.userID = userId;
            this.userName = userName;
            this.userPwd = userPwd;
            this.deptName = deptName;
        }

        public string userID { get; set; }
        public string userName { get; set; }
        public string userPwd { get; set; }
        public string deptName { get; set; }
        public int Dept_ID { get; set; }
        public string UserID_09 { get; set; }
    }
}
