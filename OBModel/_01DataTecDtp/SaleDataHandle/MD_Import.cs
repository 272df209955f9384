using System;

namespace OBModel._01DataTecDtp.SaleDataHandle
{
    /// <summary>
    /// The transfer of one sales room's staged rows of a sale date into the main data: the row being
    /// moved (with its author credit split into roles) and the run's totals.
    /// </summary>
    public class MD_Import : MD_OB
    {
        public string SalesRoomID { get; set; }
        public string SaleDate { get; set; }
        public ESysDataType SysDataType { get; set; }
        /// <summary>A re-run for the error rows re-imported since.</summary>
        public bool blError { get; set; }

        public string ISBN { get; set; }
        public string ISBN13 { get; set; }
        public string Title { get; set; }
        public string Price { get; set; }
        public string PubName { get; set; }
        public string KindName { get; set; }
        public string Author { get; set; }
        public string Country { get; set; }
        public string CIP { get; set; }
        public string SalesRoomBookID { get; set; }
        public int SaleNum { get; set; }
        public double SaleNumList { get; set; }
        public int StockNum { get; set; }
        public int ErrorID { get; set; }
        public bool IsLastRow { get; set; }

        public string OriAuthor { get; set; }
        public string Writer { get; set; }
        public string BookEditor { get; set; }
        public string Translator { get; set; }
        public string Illustrator { get; set; }
        public string ChiefEditor { get; set; }
        public string Checker { get; set; }
        public string Dictate { get; set; }
        public string Photographer { get; set; }
        public string Rewriter { get; set; }
        public string Tidier { get; set; }
        public string OtherAuthor { get; set; }
        public int AuthorRoleFlag { get; set; }

        /// <summary>Out of the row's update: the book's credit was written (1) or not (0); the run's sum for the totals.</summary>
        public int AuthorCount { get; set; }
        public int BookID { get; set; }
        /// <summary>The sales room's store kind of type 8 (1: a web store).</summary>
        public int IntWeb { get; set; }
        /// <summary>Out of an update: the status check's answer, or the row's result (1 a new book, -1 refused, 0 otherwise).</summary>
        public object ReturnValue { get; set; }

        public DateTime Bgn_Time { get; set; }
        public DateTime End_Time { get; set; }
        public int ImportRunTime { get; set; }
        public string UserID { get; set; }
    }
}
