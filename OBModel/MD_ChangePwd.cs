/*
 * Holds an old password, a new one and its confirmation as text.
 */
namespace OBModel
{
    public class MD_ChangePwd : MD_OB
    {
        public string oldPwd { get; set; }
        public string newPwd { get; set; }
        public string confirmPwd { get; set; }
    }
}
