namespace OBModel.Image
{
    /// <summary>The kinds of a book's images other than the cover: OB_BookImage.ImageType 1 and 2, and the copyright page.</summary>
    public enum BookHasImageType
    {
        图片 = 1,
        Illustration = 2,
        Copyright = 3
    }
}
