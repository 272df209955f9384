/*
 * Serves the cross-statistics step that adds store coverage. ExistBookCover decides whether
 * covered sales data lines up with the target table, and GetStrSql builds a SELECT INTO that
 * left-joins OB_BookCover onto the source table by 品种ID. The SQL is only returned, not run.
 * Identifiers have ']' doubled by EscapeIdent and the date literal has quotes doubled, so each
 * stays one bracketed name or one string.
 */
using System;

using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 合并品种覆盖表数据动态SQL计算需求
	/// </summary>
	public class BLL_InsideQueryBookCover : BLL_OB<MD_InsideQueryBookCover, DAL_InsideQueryBookCover>
	{

		/// <summary>
		/// 交叉统计中，计算是否有销售码洋数据被覆盖，并在列字段中有“销售日期”
		/// </summary>
		/// <param name="strTableName">交叉统计目标表</param>
		/// <param name="strSaleDate">“销售码洋”计算公式中的时间段</param>
		/// <param name="blSpecialDate"></param>
		/// <returns>
		/// true：有覆盖场景，反之<c>false</c>
		/// </returns>
		public bool ExistBookCover(string strTableName, string strSaleDate, bool blSpecialDate)
		{
			MD.strTableName = strTableName;
			MD.SaleDate = strSaleDate;

			if (blSpecialDate)
			{
				MD.CmdType = 1;

				// Rows[0] throws when the result is empty. A Cnt of 0 gives false, and any other
				// count falls through to true.
				int coverRowCount = Convert.ToInt32(this.GetDataTable().Rows[0]["Cnt"]);
				
				if (coverRowCount == 0)
				{
					return false;
				}
			}
			else
			{
				// Compares the Cnt from CmdType 2 with the Cnt from CmdType 3 as text. For
				// example, 3 and 3 give true, while 3 and 2 give false.
				MD.CmdType = 2;

				string saleDateCount = this.GetDataTable().Rows[0]["Cnt"].ToString();

				MD.CmdType = 3;

				if (this.GetDataTable().Rows[0]["Cnt"].ToString() != saleDateCount)
				{
					return false;
				}
			}
			
			return true;	
		}

		/// <summary>
		/// 获取动态的SQL语句
		/// </summary>
		/// <param name="strIntoTableName">目标表</param>
		/// <param name="strTableName">源数据表</param>
		/// <param name="blSpecialDate"></param>
		/// <param name="strSaleDate">“销售码洋”计算公式中的时间段</param>
		/// <returns></returns>
		public string GetStrSql(string strIntoTableName, string strTableName, bool blSpecialDate, string strSaleDate)
		{
			string strSql = "SELECT A.*";
			strSql += ",B.BookCover AS [书店覆盖率] \r\n";
			
			strSql = strSql + "INTO dbo.[" + EscapeIdent(strIntoTableName) + "_Temp] FROM [" + EscapeIdent(strTableName) + "] AS A \r\n";
			strSql += "LEFT JOIN [OB_BookCover] AS B ON (A.品种ID=B.OneBookID)";
			if (blSpecialDate)
				{
					// Fixed-date mode joins on the one supplied date. A null date becomes an empty
					// literal, and O'Neil becomes 'O''Neil'.
					strSql = strSql + " AND (B.SaleDate='" + (strSaleDate ?? "").Replace("'", "''") + "')";
				}
				else
				{
					// Otherwise each source row is matched on its own 销售日期 column.
					strSql += " AND (A.[销售日期]=B.SaleDate)";
				}
			return strSql;
		}

		/// <summary>
		/// Doubles ']' so a name like a]b is written [a]]b] and stays one identifier. A null name
		/// gives an empty name.
		/// </summary>
		private static string EscapeIdent(string name)
		{
			return (name ?? "").Replace("]", "]]");
		}
	}
}
