namespace OBModel.DataEnter
{
    /// <summary>A task of covers uploaded by BookID, and one cover of it.</summary>
    public class MD_LoadImageTask : MD_OB
    {
        public int SubDir { get; set; }
        public string Fn { get; set; }
        public int BookId { get; set; }
        public int ServerId { get; set; }
    }
}
