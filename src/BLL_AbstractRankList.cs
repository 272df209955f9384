using OBDAL;
using OBModel;

namespace PELTEZO
{
	/// <summary>
	/// 任务的概要排名
	/// </summary>
	public class BLL_AbstractRankList:BLL_OB<MD_AbstractRankList,DAL_AbstractRankListcs>
	{		
			
	}
}
