/*
 * Supports the in-province headquarters ratio. QryMarkNum returns the Cnt that CmdType 1 finds for
 * a sale date. NotExistMark compares the Cnt from CmdType 2 with the Cnt from CmdType 3 for a
 * table. Each read takes the first row, so an empty result throws.
 */
using System;

using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	///省内总部码洋比计算需求
	/// </summary>
	public class BLL_InsideQueryOnlyProv:BLL_OB<MD_InsideQueryOnlyProv,DAL_InsideQueryOnlyProv>
	{		
		/// <summary>
		///判断是否存在任务的销售日期在SYS_MarketMark中的市场标记了
		/// </summary>
		public int QryMarkNum(string strSaleDate)
		{
			MD.SaleDate = strSaleDate;

			MD.CmdType = 1;

			return Convert.ToInt32(this.GetDataTable().Rows[0]["Cnt"]);
		}
		
		/// <summary>
		///判断是否存在总部内地码洋字段名称
		/// </summary>
		public bool NotExistMark(string strTableName)
		{
			MD.strTableName = strTableName;

			MD.CmdType = 2;

			string expectedMarkCount = this.GetDataTable().Rows[0]["Cnt"].ToString();

			MD.CmdType = 3;

			string presentMarkCount = this.GetDataTable().Rows[0]["Cnt"].ToString();

			// The counts are compared as text. Any difference returns true, and equal counts
			// return false.
			if (expectedMarkCount != presentMarkCount)
			{
				return true;
			}

			return false;
				
		}
	}
}
