using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 按出版社分组指数计算
	/// </summary>
	public class BLL_PubGroupIndex:BLL_OB<MD_PubGroupIndex,DAL_PubGroupIndex>
	{
	}
}
