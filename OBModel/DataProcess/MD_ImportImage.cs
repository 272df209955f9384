namespace OBModel.DataProcess
{
    /// <summary>A book's cover uploaded again.</summary>
    public class MD_ImportImage : MD_OB
    {
        public int impType { get; set; }
        public int bookId { get; set; }
        public int sysId { get; set; }
        public int serNo { get; set; }
        public string iSBN { get; set; }
        public double price { get; set; }
        /// <summary>Set by the select: the yyyyMMdd folder of the cover.</summary>
        public int subDir { get; set; }
        public string fileExt { get; set; }
        public int serverId { get; set; }
        public int CoverFlag { get; set; }
    }
}
