/*
 * Fetches a table for a given table and field with CmdType 1. Each first-column value that reads
 * as empty, which includes DBNull, is replaced with a single space before the table is returned.
 */
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 提取字段（7个内置字段）
	/// </summary>
	public class BLL_InsideNewField:BLL_OB<MD_InsideNewField,DAL_InsideNewField>
	{
		public DataTable GetOldData(string strTableName, string strField)
		{
			MD.strTableName = strTableName;
			MD.strField = strField;
			MD.CmdType = 1;
			DataTable dt = this.GetDataTable();

			foreach (DataRow dr in dt.Rows)
			{
                if (string.IsNullOrEmpty(dr[0].ToString()))
				{
					dr[0] = " ";
				}
			}
			
			return dt;		
		}

	}
}
