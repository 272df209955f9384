/*
 * Extends MD_OB's command and condition with four boolean switches, a table name and a column
 * string.
 */
namespace OBModel
{
    public class MD_InsideQueryMain : MD_OB
    {
        public bool blOneBookIdSaleNum { get; set; }
        public bool blOneBookIdSaleNumList { get; set; }
        public bool blOneBookIdCount { get; set; }
        public bool blPriceChange { get; set; }
        public string TableName { get; set; }
        public string strCol { get; set; }
    }
}
