/*
 * Import check codes and a row model whose ISBN, price and brand ID are all strings.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.PublishBrand
{
    /// <summary>出版品牌导入检验编码</summary>
    public enum PublishBrandImportCheckEnum
    {
        尚未检验 = 0,
        /// <summary>
        /// Shares 0 with 尚未检验, so the two compare equal and cannot be told apart.
        /// </summary>
        可以导入 = 0,
        定价异常 = 1,
        出版品牌名称不存在 = 2,
        表中不存在该ISBN号 = 3,
        已对应品牌ID = 4,
        已对应但对应品牌ID不一致 = 5
    }

    /// <summary>出版品牌</summary>
    public class MD_PublishBrand : MD_OB
    {
        public string ISBN { get; set; }
        public string Price { get; set; }
        public string BrandID { get; set; }
    }
}
