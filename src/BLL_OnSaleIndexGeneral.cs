using OBDAL;
using OBModel;


namespace PELTEZO
{
	/// <summary>
	/// 在售总体规模
	/// </summary>
	public class BLL_OnSaleIndexGeneral : BLL_OB<MD_OnSaleIndexGeneral, DAL_OnSaleIndexGeneral>
	{
		
	}
}
