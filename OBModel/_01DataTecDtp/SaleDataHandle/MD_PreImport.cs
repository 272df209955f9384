using System.Data;

namespace OBModel._01DataTecDtp.SaleDataHandle
{
    /// <summary>
    /// Pre-import of one sales room's files for one sale date: the row being read (fields, as the
    /// readers fill them by ref) and the run's settings.
    /// </summary>
    public class MD_PreImport : MD_OB
    {
        public string ISBN12 = "", Title = "", Price = "", Publish = "", Kind = "", SaleNum = "", SaleNumList = "",
            Author = "", Country = "", SalesRoomBookID = "", StockNum = "", SaleNumFact = "";
        public string OriISBN { get; set; }
        public string ISBN { get; set; }

        public string SalesRoomID { get; set; }
        public string SaleDate { get; set; }
        public string SalesRoomGroupID { get; set; }
        public ESysDataType SysDataType { get; set; }
        public ESysType SysType { get; set; }
        public ESysIDForDataType SysIDForDataType { get; set; }
        /// <summary>Sum the quantities of equal rows of a database file.</summary>
        public bool IsSumSale { get; set; }
        public bool IsImportErrorData { get; set; }
        /// <summary>Count rows with negative quantities too.</summary>
        public bool ContainFushu { get; set; }

        public string DataProducer { get; set; }
        public string FileName { get; set; }
        public string PreFileTitle { get; set; }
        public string Remark { get; set; }
        public string ErrInfo { get; set; }
        /// <summary>FieldName (书名, ISBN), Value, Opt (前包含, 包含).</summary>
        public DataTable DeleteCondition { get; set; }
        public int intErrorID { get; set; }
        public int SaleNumMinus { get; set; }
        public int MinusCount { get; set; }
    }
}
