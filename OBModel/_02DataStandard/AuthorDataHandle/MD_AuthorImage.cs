namespace OBModel._02DataStandard.AuthorDataHandle
{
    /// <summary>An author's portrait: stored as &lt;ImageID&gt; in the range folder of the author's ID.</summary>
    public class MD_AuthorImage : MD_OB
    {
        public int AuthorID { get; set; }
        public int ImageID { get; set; }
        /// <summary>The range folder of the author's ID ("1_10000", …).</summary>
        public string Folder { get; set; }
    }
}
