/*
 * Reads field data for a field and table with CmdType 1. Any first-column cell whose text is
 * empty, DBNull included, is overwritten with a single space, and the rows are edited in place.
 */
using System.Data;
using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 筛选数据（字段选择部分）
	/// </summary>
	public class BLL_InsideQueryFilter:BLL_OB<MD_InsideQueryFilter,DAL_InsideQueryFilter>
	{
		public DataTable GetFieldInfo(string strField, string strTableName)
		{
			MD.Field = strField;
			MD.TableName = strTableName;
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
