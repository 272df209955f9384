/*
 * Looks up a saved column order by its ID with GetDataTable and returns the ColOrder text from the
 * first row. When no row comes back it returns an empty string. CmdType is left untouched.
 */
using System.Data;
using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 应用列表排序
	/// </summary>
	public class BLL_InsideQueryApplyOrder:BLL_OB<MD_InsideQueryApplyOrder,DAL_InsideQueryApplyOrder>
	{
		public string GetColOrder(int ColOrderID) 
		{
			string strColOrder = "";

            MD.ColOrderID = ColOrderID;

			DataTable dt = this.GetDataTable();
			
			if (dt.Rows.Count > 0)
			{
				strColOrder = dt.Rows[0]["ColOrder"].ToString();
			}
			
			return strColOrder;
		}
	}
}
