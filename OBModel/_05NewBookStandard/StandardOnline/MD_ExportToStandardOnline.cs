namespace OBModel._05NewBookStandard.StandardOnline
{
    public class MD_ExportToStandardOnline : MD_OB
    {
        /// <summary>A page of books starts after this BookID.</summary>
        public int MinBookID { get; set; }
    }
}
