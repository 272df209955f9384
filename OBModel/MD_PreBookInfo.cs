namespace OBModel
{
    /// <summary>A pre-ordered new book of a supplier's index (BookSupIndex; the caller's sqlCondition picks it) and its number of pictures.</summary>
    public class MD_PreBookInfo : MD_OB
    {
        public const int Up_BookSupIndex_PicNum = 1;

        public int picNumOri { get; set; }
    }
}
