/*
 * Manages saved column orders. ExistColOrder returns the ColOrderName of the first row matching an
 * order string, or null when nothing matches. InsertColOrder writes the name and order to MD and
 * returns UpDate's count. Neither method sets CmdType, so the value MD already holds is left in
 * place.
 */
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 表列表排序 - 权限控制
	/// </summary>
	public class BLL_InsideQuerySetOrder:BLL_OB<MD_InsideQuerySetOrder,DAL_InsideQuerySetOrder>
	{	
		/// <summary>
		///存在相同的排列顺序
		/// </summary>
		public string ExistColOrder(string strColOrder) 
		{
			MD.strColOrder = strColOrder;

			DataTable dt =  GetDataTable();
            
			if (dt.Rows.Count > 0)
			{
				return dt.Rows[0]["ColOrderName"].ToString();
			}

			return null;
		}
		
		/// <summary>
		///插入
		/// </summary>
		public int InsertColOrder(string strColOrderName, string strColOrder) 
		{
			MD.strColOrderName = strColOrderName;

			MD.strColOrder = strColOrder;
			
			return UpDate();
		}
	}
}
