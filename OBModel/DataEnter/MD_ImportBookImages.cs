namespace OBModel.DataEnter
{
    /// <summary>Gallery images, illustrations or copyright pages imported, and their audit tasks.</summary>
    public class MD_ImportBookImages : MD_OB
    {
        /// <summary>An OBModel.Image.BookHasImageType value.</summary>
        public int ImageType { get; set; }
        public int BookID { get; set; }
        public int supId { get; set; }
        public int StatusID { get; set; }
    }
}
