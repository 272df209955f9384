/*
 * Splits a sale-period string into begin and end parts by its length alone.
 */
using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 数据提取-选书查-周查 - 条件
	/// </summary>
	public class BLL_WeekOnSaleSelect:BLL_OB<MD_WeekOnSaleSelect,DAL_WeekOnSaleSelect>
	{
		/// <summary>
		/// 月查 - 通过销售月求月份起始和终止值
		/// </summary>
		/// <param name="strOnSaleDate"></param>
		/// <param name="bgndate"></param>
		/// <param name="enddate"></param>
		public void GetBeginAndEndDate(string strOnSaleDate, out string bgndate, out string enddate)
		{
			string strDate = strOnSaleDate;
			// Six characters is a single period: "123456" gives "123456" for both begin and end.
			if (strDate.Length == 6)
			{
				bgndate = strDate;
				enddate = strDate;
				return;
			}
			// Thirteen characters is two six-character parts with one separator between them, and
			// the separator is not checked. "111111-222222" gives "111111" and "222222".
			if (strDate.Length == 13)
			{
				bgndate = strDate.Substring(0, 6);
				enddate = strDate.Substring(7, 6);
				return;
			}
			// An open start: "-222222" gives an empty begin and "222222" as the end. An open end,
			// as in "111111-", works the same way the other round.
			if ((strDate.Length == 7) && strDate.StartsWith("-"))
			{
				bgndate = "";
				enddate = strDate.Substring(1, 6);
				return;
			}
			if ((strDate.Length == 7) && strDate.EndsWith("-"))
			{
				bgndate = strDate.Substring(0, 6);
				enddate = "";
				return;
			}
			// Any other length gives two empty strings. A null input throws at Length.
			bgndate = "";
			enddate = "";
		}
	}
}
