using System;

namespace OBModel._02DataStandard.WebStoreDataHandle.JD
{
    /// <summary>
    /// An import of JD web-store files (FilePath, FileNumSum of them; CurrentFileNum from 1) into the
    /// table of a period, OB_BookImport_JD_&lt;TablenNameExt&gt; (yyyyMM).
    /// </summary>
    public class MD_BookImport_JD : MD_OB
    {
        public string[] FilePath { get; set; }
        public int CurrentFileNum { get; set; }
        public int FileNumSum { get; set; }
        /// <summary>The period table's last ID before the current file: its rows are those above.</summary>
        public int MaxID { get; set; }
        /// <summary>The period table is emptied before the file is read.</summary>
        public bool IsDeleteData { get; set; }
        public DateTime StartFileTime { get; set; }
        public string Operator { get; set; }
        public string TablenNameExt { get; set; }

        /// <summary>The columns of a period table.</summary>
        public class Field
        {
            public const string BookID = "BookID";
            public const string BookName = "BookName";
            public const string Isbn = "Isbn";
            public const string Price = "Price";
            public const string DiscountPrice = "DiscountPrice";
            public const string StoreID = "StoreID";
            public const string StoreName = "StoreName";
            public const string SaleMonth = "SaleMonth";
            public const string PublishName = "PublishName";
            public const string Link = "Link";
            public const string KindName = "KindName";
        }
    }
}
