using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 库内公用的BLL
	/// </summary>
	public class BLL_InsideQryCommon
	{
		/// <summary>
		/// 使用 <see cref="DAL_InsideQryCommon.GetIDFromNameID"/>
		/// 根据名称id获取名称或id 
		/// </summary>
		/// <param name="ANameID">传入的参数，限定于  "系统ID:D920901001" ，区分大小写</param>
		/// <param name="AGetID">是否获取id</param>
		public static string GetIDFromNameID(string ANameID, bool AGetID = true)
		{
            // Pure pass-through, so the input format and case rules are those of the data-access
            // method.
            return DAL_InsideQryCommon.GetIDFromNameID(ANameID, AGetID);
		}
	}
}
