using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 指数-出版指数
	/// </summary>
	public class BLL_PublishIndex:BLL_OB<MD_PublishIndex,DAL_PublishIndex>
	{
	}
}
