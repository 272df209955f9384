using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>The bookstore groups' "传吧" FTP accounts (FTPAccount); Insert is the base's, of the model's members.</summary>
    public class DAL_CreateFTPAccount : DAL_OB<MD_CreateFTPAccount>
    {
        protected override string TableName
        {
            get { return "FTPAccount"; }
        }

        public override object Scalar(MD_CreateFTPAccount md)
        {
            switch (md.CmdType)
            {
                case 1: // the account exists
                    return DAL_GlbVar.Scalar("SELECT 1 FROM FTPAccount WHERE FtpAccount = @FtpAccount", md);
            }
            return null;
        }

        public override DataTable GetDataTable(MD_CreateFTPAccount md)
        {
            switch (md.CmdType)
            {
                case 1: // a new account's password
                    return DAL_GlbVar.GetDataTable("SELECT lower(hex(randomblob(6))) AS Plaintext", md);
            }
            return null;
        }

        public override int Delete(MD_CreateFTPAccount md)
        {
            return DAL_GlbVar.ExecuteNonQuery("DELETE FROM FTPAccount WHERE FtpAccount = @FtpAccount", md);
        }
    }
}
