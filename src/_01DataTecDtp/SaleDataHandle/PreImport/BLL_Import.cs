/*
 * Imports the staged rows for one sale date and sales room. Every step sets fields and a numeric
 * CmdType on MD and then passes MD to UpDate or GetDataTable, so each call relies on the fields
 * set just before it. RunImport returns early if the pre-import check or the status check fails.
 * Otherwise it loads the task and the source rows and, for each row, copies the columns into MD,
 * splits the author text through AnalyseAuthor and sends command 9 while it counts the results. It
 * then sends the summary commands 12, 13 and 14. The author parser in bll_Ar is created anew on
 * each run that passes the checks.
 */
using System.Data;
using PELTEZO.Common;

using CommonLib.BookAuthorRoleParser;
using System.Collections.Generic;
using OBSystem2014.Core.Entity;
using System;
using System.Text.RegularExpressions;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport
{
    public class BLL_Import : BLL_OB<MD_Import, OBDAL._01DataTecDtp.SaleDataHandle.DAL_Import>
    {
        /// <summary>
        /// AnalyseAuthor dereferences this parser, so it must only run after RunImport has created
        /// the parser. ContainRoleKeyWord is read right after ParseAllRoleValue, so it reflects the
        /// latest parse.
        /// </summary>
        private BLL_AuthorRoleStandard bll_Ar = null;

        /// <summary>
        /// 检查状态是否正确
        /// </summary>
        /// <param name="strSaleDate"></param>
        /// <param name="strSalesRoomID"></param>
        /// <returns></returns>
        private bool checkStatus(string strSaleDate, string strSalesRoomID)
        {
            // Sends command 5 and converts MD.ReturnValue, read after the call, to a boolean.
            // RunImport stops on true unless blnError is set.
            MD.SalesRoomID = strSalesRoomID;
            MD.SaleDate = strSaleDate;
            MD.CmdType = 5;
            UpDate(MD);
            return System.Convert.ToBoolean(MD.ReturnValue);
        }

        private bool curPreImportFinished(string strSaleDate, string strSalesRoomID)
        {
            // Returns true only when the first cell of the first row from command 21 equals 600.
            // An empty result table throws at Rows[0].
            MD.SalesRoomID = strSalesRoomID;
            MD.SaleDate = strSaleDate;
            MD.CmdType = 21;
            return System.Convert.ToInt32(GetDataTable(MD).Rows[0][0]) == 600;
        }

        public void RunImport(string strSaleDate, string strSalesRoomID, bool blnError, ref string errMsg, HandlerImportProgress progress)
        {
            // errMsg must be non-null once a row fails, because the catch block calls IndexOf on
            // it. The progress callback receives (done, total, new, errors).
            MD.SalesRoomID = strSalesRoomID;
            MD.SaleDate = strSaleDate;
            MD.blError = blnError;

            // Both early returns exit silently, without logging, without calling progress and
            // without touching errMsg.
            if (!curPreImportFinished(strSaleDate, strSalesRoomID))
            {
                return;
            }

            // With blnError set, the status check is skipped, so rows are imported whatever
            // command 5 would report.
            if (!blnError && checkStatus(strSaleDate, strSalesRoomID))
            {
                return;
            }
            BLL_GlbVar.GlbLog.LogInfo(string.Format("开始转入[{2}][{0}][{1}]", strSaleDate, strSalesRoomID, MD.SysDataType==OBModel.ESysDataType.销售数据?"销售":"在架"));

            // Bgn_Time is kept on MD so ImportRunTime can be computed after the loop.
            MD.Bgn_Time = System.DateTime.Now;
            MD.CmdType = 3;
            DataTable dtTask = GetDataTable(MD);
            // Only the first task row is read. An empty task table throws here, before any row is
            // processed.
            MD.IntWeb = System.Convert.ToInt32(dtTask.Rows[0]["StoreKind8ID"]);

            BLL_GlbVar.GlbLog.LogInfo("读取原始数据...");

            MD.CmdType = 4;
            // The columns read in the loop must exist in this table: ErrorID only when blnError is
            // set, SaleNum and SaleNumList for sales data, and StockNum otherwise.
            DataTable dtPreImport = GetDataTable(MD);
            int rowcount = dtPreImport.Rows.Count;

            BLL_GlbVar.GlbLog.LogInfo("条目数：" + rowcount);

            int i = 0, errorCount = 0, newCount = 0;
            int AuthorCount = 0;

            progress(0, 0, 0, 0);

            bll_Ar = null;
            bll_Ar = new BLL_AuthorRoleStandard();

            BLL_GlbVar.GlbLog.LogInfo("循环处理数据...");

            foreach (DataRow dr in dtPreImport.Rows)
            {
                // A failure anywhere in a row skips the rest of that row, so it adds nothing to
                // the counters or to AuthorCount, and the loop goes on with the next row.
                try
                {
                    i++;

                    MD.ISBN = dr["ISBN"].ToString();
                    MD.ISBN13 = dr["ISBN13"].ToString();
                    MD.Title = dr["Title"].ToString();
                    MD.Price = dr["Price"].ToString();
                    MD.PubName = dr["PubName"].ToString();
                    MD.KindName = dr["KindName"].ToString();
                    MD.Author = dr["Author"].ToString();
                    MD.Country = dr["Country"].ToString();
                    MD.CIP = dr["CIP"].ToString();
                    MD.SalesRoomBookID = dr["SalesRoomBookID"].ToString();

                    if (MD.SysDataType == OBModel.ESysDataType.销售数据)
                    {
                        MD.SaleNum = System.Convert.ToInt32(dr["SaleNum"]);
                        MD.SaleNumList = System.Convert.ToDouble(dr["SaleNumList"]);
                        MD.StockNum = 0;
                    }
                    else
                    {
                        MD.SaleNum = 0;
                        MD.SaleNumList = 0;
                        MD.StockNum = System.Convert.ToInt32(dr["StockNum"]);
                    }

                    if (blnError)
                    {
                        MD.ErrorID = System.Convert.ToInt32(dr["ErrorID"]);
                    }
                    else
                    {
                        MD.ErrorID = 0;
                    }

                    // These are reset so values from the previous row are not carried into command
                    // 9. AuthorCount is read back after the call and added to the run total.
                    MD.AuthorCount = 0;
                    MD.BookID = 0;
                    MD.IsLastRow = i == rowcount;//是否末行

                    if (MD.IsLastRow)
                    {
                        // This reports newCount and errorCount before the last row is counted; the report further
                        // down sends the final figures.
                        progress(i, rowcount, newCount, errorCount);
                    }

                    // Must run before command 9 because it fills the author-role fields and
                    // possibly Country, which that call receives through MD.
                    AnalyseAuthor(MD.Author, MD.Title);

                    MD.CmdType = 9;
                    UpDate(MD);
                    AuthorCount += MD.AuthorCount;

                    int returnValue = System.Convert.ToInt32(MD.ReturnValue);
                    // ReturnValue -1 counts into errorCount and 1 counts into newCount; any other value is counted
                    // in neither.
                    if (returnValue == -1)
                    {
                        errorCount += 1;
                    }
                    else if (returnValue == 1)
                    {
                        newCount += 1;
                    }

                    // For 2500 rows, progress is logged and reported at 1000, at 2000 and at 2500.
                    if (i % 1000 == 0 || i == rowcount)
                    {
                        BLL_GlbVar.GlbLog.LogInfo(string.Format("转入进度[{0}/{1}]", i, rowcount));
                        progress(i, rowcount, newCount, errorCount);
                    }
                }
                catch (System.Exception ex)
                {
                    // The room header is added only once. For room R1, two failures produce
                    // "\r\nR1:\r\nmsg1\r\nmsg2".
                    if (errMsg.IndexOf("\r\n" + strSalesRoomID + ":") < 0)
                    {
                        errMsg += "\r\n" + strSalesRoomID + ":";
                    }
                    errMsg += "\r\n" + ex.Message;
                    BLL_GlbVar.GlbLog.LogInfo(ex.Message);
                }
            }

            // The accumulated total replaces the per-row value before the summary command 12
            // receives MD.
            MD.AuthorCount = AuthorCount;
            MD.End_Time = System.DateTime.Now;
            // TotalSeconds is a double that Convert.ToInt32 rounds to the nearest integer, so 95.6
            // seconds is stored as 96.
            MD.ImportRunTime = System.Convert.ToInt32(MD.End_Time.Subtract(MD.Bgn_Time).TotalSeconds);

            BLL_GlbVar.GlbLog.LogInfo("汇总统计...");
            MD.CmdType = 12;
            UpDate(MD);

            // Command 13 runs only for sales data. Stock runs go straight to the task-status
            // update.
            if (MD.SysDataType == OBModel.ESysDataType.销售数据)
            {
                BLL_GlbVar.GlbLog.LogInfo("计算最大动销品种...");
                MD.CmdType = 13;
                UpDate(MD);
            }

            BLL_GlbVar.GlbLog.LogInfo("更新任务状态");
            // UserID is set only here, just before command 14.
            MD.UserID = BLL_GlbFunc.UserInfo.UserID_09;
            MD.CmdType = 14;
            UpDate(MD);

            BLL_GlbVar.GlbLog.LogInfo(string.Format("结束转入[{2}][{0}][{1}]", strSaleDate, strSalesRoomID, MD.SysDataType == OBModel.ESysDataType.销售数据 ? "销售" : "在架"));
        }

        private void AnalyseAuthor(string Author, string Title)
        {
            // Each role below is read by indexer, so a role missing from the returned dictionary
            // throws KeyNotFoundException. RunImport turns that into a failed row.
            Dictionary<AuthorRole, string> roles = bll_Ar.ParseAllRoleValue(Author, Title);
            MD.OriAuthor = roles[AuthorRole.原始责任者];
            MD.Writer = roles[AuthorRole.作者];
            MD.BookEditor = roles[AuthorRole.编者];
            MD.Translator = roles[AuthorRole.译者];
            MD.Illustrator = roles[AuthorRole.绘图];
            MD.ChiefEditor = roles[AuthorRole.主编];
            MD.Checker = roles[AuthorRole.校对];
            MD.Dictate = roles[AuthorRole.口述];
            MD.Photographer = roles[AuthorRole.摄影];
            MD.Rewriter = roles[AuthorRole.改编];
            MD.Tidier = roles[AuthorRole.整理];
            MD.OtherAuthor = roles[AuthorRole.其他];
            // Country is only derived when the source gave none. The lazy pattern takes the first
            // bracketed text, so a Writer value of "[US] A [B]" yields "US".
            if (string.IsNullOrEmpty(MD.Country)
                && !string.IsNullOrEmpty(MD.Writer))
            {
                Regex regex = new Regex(@"\[(.*?)\]");
                Match m = regex.Match(MD.Writer);
                if (m.Success)
                {
                    MD.Country = m.Groups[1].Value.Trim();
                }
            }
            // The flag is 1 when the latest parse found a role keyword and 0 otherwise.
            MD.AuthorRoleFlag = bll_Ar.ContainRoleKeyWord ? 1 : 0;
        }
    }
}
