/*
 * Builds sales-range filters and runs the steps of a same-author-name extraction through the
 * shared MD model. MD.CmdType is set before each base Insert or GetDataTable call. ReadySaleData
 * splits the date range, runs BMDProc, then reads with BMD. DoExtract writes an extract header,
 * then one row per author.
 */
using System;
using System.Data;
using System.Globalization;
using OBModel._02DataStandard.AuthorDataHandle.SameAuthorName;
using OBDAL._02DataStandard.AuthorDataHandle.SameAuthorName;
using System.Collections.Generic;
namespace PELTEZO._02DataStandard.AuthorDataHandle.SameAuthorName
{
	public class BLL_SameAuthorNameFlat  : BLL_OB<MD_SameAuthorNameFlat , DAL_SameAuthorNameFlat >
	{
        /// <summary>
        /// Each key is a label column holding the quoted range text, and each value is its HAVING
        /// clause. True targets SaleNumList and false targets SaleNum. A repeated range makes
        /// Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, string> SaleNumAndSaleNumListSqlList(string numStr, bool SaleNumOrSaleNumList = false)
        {
            List<string> numStrList = new List<string>(numStr.Split(new char[] { ',' }));

            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (string nStr in numStrList)
            {
                string TitleSql = string.Empty;
                if (SaleNumOrSaleNumList)
                {
                    TitleSql = string.Format("'{0}' AS [动销码洋范围]", nStr.Replace("'", "''"));
                }
                else
                {
                    TitleSql = string.Format("'{0}' AS [动销册数范围]", nStr.Replace("'", "''"));
                }
                string symbolData = GetSymbolData(nStr, SaleNumOrSaleNumList);
                //Value放入的是查询条件
                dic.Add(TitleSql, symbolData);               
            }
            return dic;
        }

        /// <summary>
        /// '-100' gives &lt;=100, '500-' gives &gt;=500 and '100-500' gives both bounds. An empty
        /// item has LastIndexOf -1 equal to Length - 1, so it yields &gt;=0.
        /// </summary>
        private string GetSymbolData(string numStr, bool SaleNumOrSaleNumList)
        {
            string symbolData = string.Empty;
            if (numStr.IndexOf('-') == 0)
            {
                if (!SaleNumOrSaleNumList)
                {
                    symbolData = string.Format(" HAVING SUM(bi.SaleNum)<={0}", ToSqlNumber(numStr.Replace("-", "").Trim()));
                }
                else
                {
                    symbolData = string.Format(" HAVING SUM(bi.SaleNumList)<={0}", ToSqlNumber(numStr.Replace("-", "").Trim()));
                }
            }
            else if (numStr.LastIndexOf('-') == numStr.Length - 1)
            {
                if (!SaleNumOrSaleNumList)
                {
                    symbolData = string.Format(" HAVING SUM(bi.SaleNum)>={0}", ToSqlNumber(numStr.Replace("-", "").Trim()));
                }
                else
                {
                    symbolData = string.Format(" HAVING SUM(bi.SaleNumList)>={0}", ToSqlNumber(numStr.Replace("-", "").Trim()));
                }
            }
            else
            {
                // Items here must hold a dash between two numbers, and only the first two parts
                // are read.
                var symbolStartNum = ToSqlNumber(numStr.Split('-')[0]);
                var symbolEndNum = ToSqlNumber(numStr.Split('-')[1]);
                if (!SaleNumOrSaleNumList)
                {
                    symbolData = string.Format(" HAVING SUM(bi.SaleNum)>={0} AND  SUM(bi.SaleNum)<={1}", symbolStartNum, symbolEndNum);
                }
                else
                {
                    symbolData = string.Format(" HAVING SUM(bi.SaleNumList)>={0} AND SUM(bi.SaleNumList)<={1}", symbolStartNum, symbolEndNum);
                }
            } 
            return symbolData;
        }

        /// <summary>
        /// Returns invariant-culture text, or '0' when parsing fails; '1,000' becomes '1000'.
        /// </summary>
        private string ToSqlNumber(string value)
        {
            decimal number;
            if (decimal.TryParse(value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "0";
        }

        public DataTable ReadySaleData()
        {
            // 'A-B' sets BeginDate A and EndDate B. A value without '-' sets both dates to it, and
            // parts after the second are ignored.
            string[] saleDate = MD.saleDate.Split('-');

            if (saleDate.Length == 1)
            {
                MD.BeginDate = MD.saleDate;
                MD.EndDate = MD.saleDate;
            }
            else
            {
                MD.BeginDate = saleDate[0].Trim();
                MD.EndDate = saleDate[1].Trim();
            }
            MD.CmdType = CmdType.BMDProc;
            this.Insert(MD);

            MD.CmdType = CmdType.BMD;
            return GetDataTable(MD);
        }

        public void DoExtract(DataTable dt2Extract, Action<int, int> progress)
        {
			MD.creator = BLL_GlbFunc.UserInfo.userName;
			MD.extractAuthorCount = dt2Extract.Rows.Count;
            MD.CmdType = CmdType.InsertSameAuthorExtractInfo;
            // The returned extractId stays on MD, so each InsertSameAuthor row carries it with its
            // AuthorID.
            MD.extractId =this.Insert(MD);

            MD.CmdType = CmdType.InsertSameAuthor;
            int progressIndex = 0;
            int progressTotal = dt2Extract.Rows.Count;
            foreach (DataRow row in dt2Extract.Rows)
            {
                progressIndex++;
                // Reports (total, index) every 10 rows and on the last row; with 25 rows that is
                // at 10, 20 and 25. An empty table reports nothing.
                if (progressIndex % 10 == 0||progressIndex == progressTotal)
                {
                    progress(progressTotal, progressIndex);
                }
                MD.AuthorID = Convert.ToInt32(row["AuthorID"].ToString());
                this.Insert(MD);
            }
        }

     

	}
}
