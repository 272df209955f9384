namespace OBModel
{
    /// <summary>A bookstore group's "传吧" FTP account; serialised as it is to the FTP-account service.</summary>
    public class MD_CreateFTPAccount : MD_OB
    {
        public string FtpAccount { get; set; }
        public string GroupName { get; set; }
        public string ZoneName { get; set; }
        /// <summary>"Zone-Group", the account's folder.</summary>
        public string FtpFolderName { get; set; }
        public string EncryptPassword { get; set; }
    }
}
