using OBDAL;
using OBModel;


namespace PELTEZO
{
	/// <summary>
	/// 在售指数
	/// </summary>
	public class BLL_OnSaleIndexGroup : BLL_OB<MD_OnSaleIndexGroup, DAL_OnSaleIndexGroup>
	{				
	}
}
