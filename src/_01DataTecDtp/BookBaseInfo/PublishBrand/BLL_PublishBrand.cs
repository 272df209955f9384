/*
 * Matches publication brands listed in a spreadsheet to books in the database, then writes the
 * matches back. AnalysePublishBrand must run first: it rebuilds DataResult and checks each row's
 * price and brand name in CheckData. It then looks up the book by ISBN and price and sets a
 * CheckID and Remark for each row. ImportPublishBrand updates only rows whose CheckID is 可以导入 and
 * marks them as matched in DataResult. Both report through notify as (current, total, message,
 * finished), with finished true on the final or failure message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBModel._01DataTecDtp.BookBaseInfo;
using OBModel._01DataTecDtp.BookBaseInfo.PublishBrand;
using OBDAL._01DataTecDtp.BookBaseInfo.PublishBrand;
using CommonLib.StructuredDataFileParser.SELECTOR;
using System.Data;
using CommonLib;
using OBSystem2014.GridCore;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.PublishBrand
{
    //【PublishBrand】
    public class BLL_PublishBrand : BLL_OB<MD_PublishBrand, DAL_PublishBrand>
    {
        /// <summary>
        /// _dataResult的各列说明
        /// ["ISBN"] = isbn; ["Price"] = price; ["Title"] = title;
        //// ["BrandID"] = brandid; ["BrandName"] = brandname;
            //// ["CheckID"] 检验编码 0:可导入; 1:价格分析不成功; 2:表中不存在该出版品牌; 3:对应数据库记录中否存在
            //// ["DBTitle"] 数据库中相应记录书名; ["DBBrandID"] 数据库中相应记录出版品牌ID; ["DBBrandName"] 数据库中相应记录出版品牌名称;
        //// ["Remark"] = remark; 
        /// </summary>
        public DataTable DataResult { get; set; }

        /// <summary>
        /// Any previous result table is disposed and replaced, so each analysis starts empty and
        /// earlier results are lost.
        /// </summary>
        private void InitDataTable()
        {
            if (this.DataResult != null) { this.DataResult.Dispose(); }
            this.DataResult = new DataTable();
            this.DataResult.Columns.Add("ISBN", typeof(string));
            this.DataResult.Columns.Add("Price", typeof(string));
            this.DataResult.Columns.Add("Title", typeof(string));
            this.DataResult.Columns.Add("BrandID", typeof(int));
            this.DataResult.Columns.Add("BrandName", typeof(string));
            this.DataResult.Columns.Add("DBTitle", typeof(string));
            this.DataResult.Columns.Add("DBBrandID", typeof(int));
            this.DataResult.Columns.Add("DBBrandName", typeof(string));
            this.DataResult.Columns.Add("CheckID", typeof(int));
            this.DataResult.Columns.Add("Remark", typeof(string));
        }

        /// <summary>
        /// Every brand is loaded once with a separate model, leaving this.MD untouched. Rows with
        /// an empty ISBN get no BrandID or CheckID value and are skipped again later.
        /// </summary>
        private void CheckData(ref DataTable dtSrc)
        {
            List<string> listBadPrice = new List<string>();
            List<string> listMissingBrand = new List<string>();
            MD_PublishBrand md = new MD_PublishBrand();
            md.CmdType = (int)XX_CmdType.QUERY;
            DataTable dtBrand = this.GetDataTable(md);

            dtSrc.Columns.Add("BrandID", typeof(int));
            dtSrc.Columns.Add("CheckID", typeof(int));

            foreach (DataRow rw in dtSrc.Rows)
            {
                if (string.IsNullOrEmpty(rw["ISBN"].ToString().Trim()) == false)
                {
                    rw["BrandID"] = 0;
                    rw["CheckID"] = (int)PublishBrandImportCheckEnum.尚未检验;
                    // A price that formatPrice turns into zero counts as unparsable, so a stated
                    // price of 0 is flagged too.
                    if (BookCommonProcess.formatPrice(rw["定价"].ToString().Trim()) == decimal.Zero)
                    {
                        if (listBadPrice.Contains(rw["定价"].ToString().Trim()) == false) { listBadPrice.Add(rw["定价"].ToString().Trim()); }
                        rw["CheckID"] = (int)PublishBrandImportCheckEnum.定价异常;//价格分析不成功
                    }
                    else
                    {
                        // Brands match on the exact trimmed name, with quotes doubled for the
                        // filter, and the first matching row's BrandID is used.
                        DataRow[] rws = dtBrand.Select("BrandName='" + rw["出版品牌名称"].ToString().Trim().Replace("'", "''") + "'");
                        if (rws.Length < 1)
                        {
                            if (listMissingBrand.Contains(rw["出版品牌名称"].ToString().Trim()) == false) { listMissingBrand.Add(rw["出版品牌名称"].ToString().Trim()); }
                            rw["CheckID"] = (int)PublishBrandImportCheckEnum.出版品牌名称不存在;//表中不存在该出版品牌
                        }
                        else
                        {
                            rw["BrandID"] = Convert.ToInt32(rws[0]["BrandID"]);                           
                        }
                    }
                }
            }
        }

        public void AnalysePublishBrand(string filename, Action<int, int, string, bool> notify)
        {
            this.InitDataTable();

            notify.Invoke(0, 0, "正在解析文件..", false);
            // The reader is chosen from the file name, and only its first table, index 0, is
            // analysed.
            CommonLib.StructuredDataFileParser.STRUCTEDREADER.IStructedReader sReader = ReaderSelector.SelectReader(filename);
            System.Data.DataTable dt = sReader.GetData(0);
            // All four columns are required. If any is missing the run ends with a finished
            // message and DataResult stays empty.
            if (dt.Columns.Contains("ISBN") == false || dt.Columns.Contains("定价") == false
                || dt.Columns.Contains("书名")== false || dt.Columns.Contains("出版品牌名称")==false)
            {
                notify.Invoke(0, 0, "必备列(ISBN、定价、书名、出版品牌名称)有缺失！", true);
                dt.Dispose();
                return;
            }

            notify.Invoke(0, 0, "正在检验数据..", false);
            this.CheckData(ref dt);
            decimal thistrueprice = 0;

            int maxcount = dt.Rows.Count;
            int xcount = 0;
            foreach (DataRow rw in dt.Rows)
            {
                xcount++;
                notify.Invoke(xcount, maxcount, string.Format("正在分析 {0}/{1}", xcount, maxcount), false);

                // Rows without an ISBN are left out, so DataResult can hold fewer rows than the
                // maxcount used for progress.
                if (string.IsNullOrEmpty(rw["ISBN"].ToString().Trim()) == false)
                {
                    DataRow brw = this.DataResult.NewRow();
                    brw["ISBN"] = rw["ISBN"].ToString().Trim();
                    brw["Price"] = rw["定价"].ToString().Trim();
                    brw["Title"] = rw["书名"].ToString().Trim();
                    brw["BrandID"] = rw["BrandID"];
                    brw["BrandName"] = rw["出版品牌名称"];
                    brw["CheckID"] = rw["CheckID"];
                    brw["Remark"] = "";
                    brw["DBTitle"] = "";
                    brw["DBBrandID"] = 0;
                    brw["DBBrandName"] = "";

                    // Only rows that passed the price and brand checks are looked up in the
                    // database.
                    if (Convert.ToInt32(rw["CheckID"]) == (int)PublishBrandImportCheckEnum.尚未检验)
                    {
                        this.MD.ISBN = rw["ISBN"].ToString().Trim();
                        // The ISBN is normalised and the price re-parsed, so the QUERYONE lookup,
                        // which reads this.MD, uses the same forms as ImportPublishBrand.
                        this.MD.ISBN = BookCommonProcess.FormatISBN(this.MD.ISBN, true);
                        thistrueprice = BookCommonProcess.formatPrice(rw["定价"].ToString().Trim());
                        this.MD.Price = thistrueprice.ToString();
                        this.MD.CmdType = (int)XX_CmdType.QUERYONE;
                        DataTable dtBook = this.GetDataTable();
                        if (dtBook.Rows.Count < 1)
                        {
                            brw["CheckID"] = (int)PublishBrandImportCheckEnum.表中不存在该ISBN号;
                        }
                        else
                        {
                            brw["DBTitle"] = dtBook.Rows[0]["Title"].ToString();
                            brw["DBBrandID"] = dtBook.Rows[0]["BrandID"].ToString();
                            brw["DBBrandName"] = dtBook.Rows[0]["BrandName"].ToString();
                            // Brands are compared only when the book already has a positive
                            // BrandID; otherwise CheckID stays 尚未检验. For example, a file brand of
                            // 12 against a stored 12 gives 已对应品牌ID, and against a stored 7 gives
                            // 已对应但对应品牌ID不一致.
                            if (Convert.ToInt32(dtBook.Rows[0]["BrandID"]) > 0)
                            {
                                if (Convert.ToInt32(brw["BrandID"]) == Convert.ToInt32(brw["DBBrandID"]))
                                {
                                    brw["CheckID"] = (int)PublishBrandImportCheckEnum.已对应品牌ID;
                                }
                                else
                                {
                                    brw["CheckID"] = (int)PublishBrandImportCheckEnum.已对应但对应品牌ID不一致;
                                }
                            }
                        }
                    }

                    this.DataResult.Rows.Add(brw);
                }
            }
            dt.Dispose();

            notify.Invoke(0, 0, "正在汇总统计..", false);
            int yescount = 0; int havecount = 0; int noonecount = 0; int notcount = 0; int pricereper = 0; int publishbrandnocount = 0;
            // A CheckID that matches none of these six statuses keeps an empty remark and is
            // counted in no total.
            foreach (DataRow rw in this.DataResult.Rows)
            {
                if (Convert.ToInt32(rw["CheckID"]) == (int)PublishBrandImportCheckEnum.可以导入) { yescount++; rw["Remark"] = "可以导入"; }
                if (Convert.ToInt32(rw["CheckID"]) == (int)PublishBrandImportCheckEnum.定价异常) { pricereper++; rw["Remark"] = "定价解析异常"; }
                if (Convert.ToInt32(rw["CheckID"]) == (int)PublishBrandImportCheckEnum.出版品牌名称不存在) { publishbrandnocount++; rw["Remark"] = "出版品牌名称不存在"; }
                if (Convert.ToInt32(rw["CheckID"]) == (int)PublishBrandImportCheckEnum.表中不存在该ISBN号) { noonecount++; rw["Remark"] = "此书不存在"; }
                if (Convert.ToInt32(rw["CheckID"]) == (int)PublishBrandImportCheckEnum.已对应品牌ID) { havecount++; rw["Remark"] = "已对应"; }
                if (Convert.ToInt32(rw["CheckID"]) == (int)PublishBrandImportCheckEnum.已对应但对应品牌ID不一致) { notcount++; rw["Remark"] = "已对应但不一致"; }
            }

            // The final call passes maxcount twice and true so the caller can treat it as
            // completion.
            notify.Invoke(maxcount, maxcount, string.Format("分析结果：可导入数[{0}],已对应数[{1}],已对应但不一致数[{2}],书目不存在数[{3}],定价异常数[{4}],出版品牌名称异常数[{5}]",
               yescount, havecount, notcount, noonecount, pricereper, publishbrandnocount), true);
        }

        public void ImportPublishBrand(Action<int, int, string, bool> notify)
        {
            // Without a prior analysis, or when it produced no rows, nothing is written.
            if (this.DataResult == null || this.DataResult.Rows.Count < 1)
            {
                notify.Invoke(0, 0, "没有可导入的数据！", true);
                return;
            }

            int maxcount = this.DataResult.Rows.Count;
            int xcount = 0; int rzcount = 0;
            foreach (DataRow rw in this.DataResult.Rows)
            {
                xcount++;
                notify.Invoke(xcount, maxcount, string.Format("正在导入 {0}/{1}", xcount, maxcount), false);

                // Only rows still marked 可以导入 are written; rows with any other status are skipped.
                if (Convert.ToInt32(rw["CheckID"]) == (int)PublishBrandImportCheckEnum.可以导入)
                {
                    rzcount++;
                    this.MD.ISBN = rw["ISBN"].ToString().Trim();
                    this.MD.ISBN = BookCommonProcess.FormatISBN(this.MD.ISBN, true);
                    this.MD.Price = BookCommonProcess.formatPrice(rw["Price"].ToString().Trim()).ToString();
                    this.MD.BrandID = rw["BrandID"].ToString();
                    // Sends the normalised ISBN, the price and the BrandID through the UPDATETEST
                    // command.
                    this.MD.CmdType = (int)XX_CmdType.UPDATETEST;
                    this.UpDate();
                    // The row is set to 已对应品牌ID in memory, so a second import run skips it.
                    rw["DBBrandID"] = Convert.ToInt32(rw["BrandID"]);
                    rw["DBBrandName"] = rw["BrandName"].ToString();
                    rw["CheckID"] = (int)PublishBrandImportCheckEnum.已对应品牌ID;
                    rw["Remark"] = "已对应";
                }
            }

            notify.Invoke(maxcount, maxcount, string.Format("导入完成，入库条目数[{0}]", rzcount), true);
        }
    }
}
