namespace OBModel
{
    public class MD_DataPreEnter : MD_OB
    {
        /// <summary>One column of a pre-entered file's header.</summary>
        public class HeaderInfo
        {
            public string Field_Cn { get; set; }
        }
    }
}
