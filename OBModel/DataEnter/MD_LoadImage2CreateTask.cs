namespace OBModel.DataEnter
{
    /// <summary>A task of covers matched to books by ISBN and price or by BookID, and one cover of it.</summary>
    public class MD_LoadImage2CreateTask : MD_OB
    {
        /// <summary>The covers taken in this task, counted by the detail insert.</summary>
        public int PicNum { get; set; }
        public string ISBN { get; set; }
        public double Price { get; set; }
        /// <summary>The BookID named by the file, or -1.</summary>
        public int SBookID { get; set; }
        public int ServerID { get; set; }
        /// <summary>Whether an existing cover is overwritten (覆盖).</summary>
        public bool IsCover { get; set; }
        /// <summary>The extension of the cover's record.</summary>
        public string Fn { get; set; }
        /// <summary>Set by the detail insert: 0 taken, 1 no such book, 2 the book has a cover.</summary>
        public int RetValue { get; set; }
        /// <summary>Set by the detail insert: the book of the cover.</summary>
        public int BookId { get; set; }
        /// <summary>Set by the detail insert: the yyyyMMdd folder of the cover.</summary>
        public int SubDir { get; set; }
    }
}
