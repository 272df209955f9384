/*
 * Serves data extraction: it cleans up result tables and builds dynamic SQL for ranking and
 * cross-statistics. The lookup methods set TableName and a CmdType on MD before reading.
 * GetRankStrSql and GetCrossSql only build a SELECT INTO string that writes to a dbo."_Temp"
 * table, and leave running it to the caller. Identifiers go through EscapeIdent, and text placed
 * inside quotes has single quotes doubled.
 */
using System;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 库内查询 - 数据提取返回数据
	/// </summary>
	public class BLL_InsideQueryMain:BLL_OB<MD_InsideQueryMain,DAL_InsideQueryMain>
	{	
		/// <summary>
		/// 清理表数据
		/// </summary> 
		public void AlterTableDropColumns(bool blOneBookIdSaleNum, bool blOneBookIdSaleNumList, bool blOneBookIdCount, bool blPriceChange, string TableName)
		{
			MD.blOneBookIdSaleNum = blOneBookIdSaleNum;

			MD.blOneBookIdSaleNumList = blOneBookIdSaleNumList;

			MD.blOneBookIdCount = blOneBookIdCount;

			MD.blPriceChange = blPriceChange;
						
			MD.TableName = TableName;

			MD.CmdType = 1;

			// The returned count is discarded.
			this.UpDate();
		}

		/// <summary>
		/// 获取去重行数
		/// </summary>
		/// <param name="strCols">要去重的字段</param>
		/// <param name="strFromTableName">表名</param>
		/// <returns></returns>
		public DataTable GetDataTableRowsCount(string strCols, string strFromTableName)
		{
			// TrimEnd strips every trailing comma, so "a,b,," becomes "a,b". A null strCols
			// throws.
			MD.strCol = strCols.TrimEnd(',');
			MD.TableName = strFromTableName;

			MD.CmdType = 3;

			return this.GetDataTable();
		}

		/// <summary>
		/// 获取按品种ID计算排名的动态SQL
		/// </summary>
		/// <param name="strSortField">排序字段</param>
		/// <param name="QryType">
		/// 高位次排名方式 
		/// 1：IDENTITY(INT,1,1)自增
		/// 2：相同值的序号相同，紧接着的记录序号顺延
		/// 3：相同值的序号相同，紧接着的记录序号为下一个序号
		/// </param>
		/// <param name="ContainOneBookID">如果 品种ID 存在则将其添加进order by</param>
		/// <param name="ContainBookID">如果 BookID 存在则将其添加进order by</param>
		/// <returns></returns>
		public string GetRankStrSql(string strTableName,string strSortField,int QryType, bool ContainOneBookID, bool ContainBookID)
		{
            string strSql = "", strIntoTable;
			
			// Builds the name from the static task ID and the user. For example, TaskID 12 with
			// UserID_09 "7" gives 任务_12_7. The task ID is the last value written to
			// MD_InsideQryCommon.TaskID, for example by SelectIntoNoAsyncExecute.
			strIntoTable = "任务_" + MD_InsideQryCommon.TaskID + "_" + BLL_GlbFunc.UserInfo.UserID_09;

			MD.TableName = strTableName;
			// CmdType 4 returns the table's columns, one per row under COLUMN_NAME.
			MD.CmdType = 4;
			DataTable dt = this.GetDataTable();

			string sortField = EscapeIdent(strSortField);
			string tableName = EscapeIdent(strTableName);
			string intoTable = EscapeIdent(strIntoTable);
			// These copies also double single quotes, because they go inside EXEC('...') literals.
			// A field named O'B appears as [O''B] inside the literal and reaches the server as
			// [O'B].
			string execSortField = sortField.Replace("'", "''");
			string execIntoTable = intoTable.Replace("'", "''");

			strSql = "SELECT ";

            for (int i = 0; i < dt.Rows.Count; i++)
			{
				// Leaves out any existing rank column for this sort field, so the rebuilt rank
				// takes its place. The comparison uses the raw, unescaped name.
				if (dt.Rows[i]["COLUMN_NAME"].ToString() != strSortField + "_综合排名")
				{
					// Each column ends with a comma, so the rank expression has to come right
					// after the loop. With no columns the SELECT holds only the rank.
					strSql = strSql + "[" + EscapeIdent(dt.Rows[i]["COLUMN_NAME"].ToString()) + "],";
				}
			}
			
			if (QryType == 1)
			{
				// Type 1 gives a running number from IDENTITY.
				strSql = strSql + "IDENTITY(Int,1,1) AS [" + sortField + "_综合排名_Temp]";
			}
			else if (QryType == 2)
			{
				// Type 2 ranks by the count of strictly greater values plus one. Values 90, 80,
				// 80, 70 rank 1, 2, 2, 4. A NULL value compares as not greater, so a NULL row
				// counts nothing and gets rank 1.
				strSql = strSql + "(SELECT COUNT(1)+1 FROM [" + tableName + "] WHERE [" + sortField + "]>A.[" + sortField + "]) AS [" + sortField + "_综合排名_Temp]";
			}
			else 
			{
				// Any QryType other than 1 or 2 lands here. Counting distinct greater values gives
				// dense ranks, so 90, 80, 80, 70 rank 1, 2, 2, 3.
				strSql = strSql + "(SELECT COUNT(DISTINCT [" + sortField + "])+1 FROM [" + tableName + "] WHERE [" + sortField + "]>A.[" + sortField + "]) AS [" + sortField + "_综合排名_Temp]";
			}
					
			strSql = strSql + " INTO dbo.[" + intoTable + "_Temp] FROM [" + tableName + "] AS A";
			strSql = strSql + " ORDER BY [" + sortField + "] DESC";
			// 品种ID, and then BookID, break ties among equal sort values.
			if (ContainOneBookID)
			{
				strSql = strSql + ",[品种ID]";
			}
			if (ContainBookID)
			{
				strSql = strSql + ",[BookID]";
			}
			// Three separate dynamic statements add a plain int column under the final name, copy
			// the temporary rank into it, and drop the temporary column. The result keeps the rank
			// as an ordinary int column named sortField_综合排名.
			strSql = strSql + "\r\nEXEC('ALTER TABLE dbo.[" + execIntoTable + "_Temp] ADD [" + execSortField + "_综合排名] int')";
			strSql = strSql + "\r\nEXEC('UPDATE dbo.[" + execIntoTable + "_Temp] SET [" + execSortField + "_综合排名]=[" + execSortField + "_综合排名_Temp]')";
			strSql = strSql + "\r\nEXEC('ALTER TABLE dbo.[" + execIntoTable + "_Temp] DROP COLUMN [" + execSortField + "_综合排名_Temp]')";

			return strSql;
		}

		private static string EscapeIdent(string name)
		{
			return (name ?? "").Replace("]", "]]");
		}

		/// <summary>
		///  得到add表名
		/// </summary>
		public string GetTableNameByCurTaskID()
		{
			// Reads column A from the first row, and throws when the result is empty.
			MD.CmdType = 5;

			return this.GetDataTable().Rows[0]["A"].ToString();
		}

		/// <summary>
		///  判断表是否存在
		/// </summary>
		public bool ExistTable(string strIntoTableName)
		{
			MD.TableName = strIntoTableName;

			MD.CmdType = 1;

			// Any non-null scalar means the table was found. CmdType 1 is shared with
			// AlterTableDropColumns, which uses UpDate instead.
			return this.Scalar()!=null;
		}

		/// <summary>
		/// 获取交叉统计的动态SQL
		/// </summary>
		/// <param name="dt">要统计的数据</param>
		/// <param name="strFromTableName">表名</param>
		/// <param name="strRow">行字段</param>
		/// <param name="strCol">列字段</param>
		/// <param name="strSum">求和列</param>
		/// <param name="strCount">计数列</param>
		/// <param name="strIntoTableName">目标表</param>
		/// <param name="blRowSum">是否统计行求和</param>
		/// <returns></returns>
		public string GetCrossSql(DataTable dt, string strFromTableName, string strRow, string strCol, string strSum, string strCount,
			string strIntoTableName, bool blRowSum)
		{
			string strColSql = "";
			string restFields;
			// Trailing commas are cut from both lists. The column field is treated as one name,
			// while the row list may hold several names.
			string strCols = strCol.TrimEnd(',');
			string strRows = strRow.TrimEnd(',');
			
			string strColsId = EscapeIdent(strCols);
			// Escapes first and then splits, so "a,b" becomes [a],[b] in both the SELECT and the
			// GROUP BY.
			string strRowsId = EscapeIdent(strRows).Replace(",", "],[");
			
			// Produces one group of pivot columns for each row of dt, read from the column named
			// strCols. dt should hold each value only once, because a repeated value repeats an
			// alias and SELECT INTO rejects duplicate column names.
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				string strValue = dt.Rows[i][strCols].ToString();
				string strLiteral = strValue.Replace("'", "''");
				string strAlias = EscapeIdent(strValue);
                restFields = strSum;
                // Takes fields one at a time up to each comma, and the if after the loop handles
                // the piece after the last comma. For value 北京 and strSum "码洋,册数", this emits
                // SUM(CASE [col] WHEN '北京' THEN [码洋] ELSE 0 END) AS [北京|码洋] and the same for 册数.
                // strSum and strCount must not be null, so pass "" for none.
                for (; restFields.IndexOf(",") > -1; restFields = restFields.Substring(restFields.IndexOf(",") + 1, restFields.Length - (restFields.IndexOf(",") + 1)))
				{
					string field = EscapeIdent(restFields.Substring(0, restFields.IndexOf(",")));
					strColSql = strColSql + ",SUM(CASE [" + strColsId + "] WHEN '" + strLiteral + "' THEN [" + field + "] ELSE 0 END) AS [" + strAlias + "|" + field + "]";
				}
				if (!string.IsNullOrEmpty(restFields))
				{
					strColSql = strColSql + ",SUM(CASE [" + strColsId + "] WHEN '" + strLiteral + "' THEN [" + EscapeIdent(restFields) + "] ELSE 0 END) AS [" + strAlias + "|" + EscapeIdent(restFields) + "]";
				}
				restFields = strCount;
                for (; restFields.IndexOf(",") > -1; restFields = restFields.Substring(restFields.IndexOf(",") + 1, restFields.Length - (restFields.IndexOf(",") + 1)))
				{
					string field = EscapeIdent(restFields.Substring(0, restFields.IndexOf(",")));
					// The CASE has no ELSE, so rows for other values give NULL and are left out of
					// the distinct count.
					strColSql = strColSql + ",COUNT(DISTINCT CASE [" + strColsId + "] WHEN '" + strLiteral +  "' THEN [" + field + "] END) AS [" + strAlias + "|" + field + "]";
				}
				if (!string.IsNullOrEmpty(restFields))
				{
					strColSql = strColSql + ",COUNT(DISTINCT CASE [" + strColsId + "] WHEN '" + strLiteral + "' THEN [" + EscapeIdent(restFields) + "] END) AS [" + strAlias + "|" + EscapeIdent(restFields) + "]";
				}
			}

			string strRowSql = "";
			// With blRowSum set, each row group also gets totals across all column values: SUM for
			// the sum fields and COUNT DISTINCT for the count fields.
			if (blRowSum)
			{
				restFields = strSum;
                for (; restFields.IndexOf(",") > -1; restFields = restFields.Substring(restFields.IndexOf(",") + 1, restFields.Length - (restFields.IndexOf(",") + 1)))
				{
					string field = EscapeIdent(restFields.Substring(0, restFields.IndexOf(",")));
					strRowSql = strRowSql + ",SUM([" + field + "]) AS [合计|求和_" + field + "]";
				}
				if (!string.IsNullOrEmpty(restFields))
				{
					strRowSql = strRowSql + ",SUM([" + EscapeIdent(restFields) + "]) AS [求和_" + EscapeIdent(restFields) + "]";
				}
				restFields = strCount;
                for (; restFields.IndexOf(",") > -1; restFields = restFields.Substring(restFields.IndexOf(",") + 1, restFields.Length - (restFields.IndexOf(",") + 1)))
				{
					string field = EscapeIdent(restFields.Substring(0, restFields.IndexOf(",")));
					strRowSql = strRowSql + ",COUNT(DISTINCT [" + field + "]) AS [合计|计数_" + field + "]";
				}
				if (!string.IsNullOrEmpty(restFields))
				{
					strRowSql = strRowSql + ",COUNT(DISTINCT [" + EscapeIdent(restFields) + "]) AS [计数_" + EscapeIdent(restFields) + "]";
				}
			}
			// Columns come out in the order row keys, row totals, then the per-value columns,
			// grouped by the row keys.
			return "SELECT [" + strRowsId + "]" + strRowSql + strColSql
				+ " INTO dbo.[" + EscapeIdent(strIntoTableName) + "_Temp] FROM [" + EscapeIdent(strFromTableName) + "] GROUP BY [" + strRowsId + "]";
		}
	}
}
