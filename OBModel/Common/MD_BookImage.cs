namespace OBModel.Common
{
    /// <summary>A book's image: cover, gallery image, illustration or copyright page.</summary>
    public class MD_BookImage : MD_OB
    {
        public int BookID { get; set; }
        public int ImageID { get; set; }
        /// <summary>1 gallery image, 2 illustration; 0 cover / 1 gallery image when the kind is set.</summary>
        public int ImageType { get; set; }
        public int ImageFlag { get; set; }
        public int ImageKind { get; set; }
        /// <summary>The yyyyMMdd folder of the file.</summary>
        public string Folder { get; set; }
    }
}
