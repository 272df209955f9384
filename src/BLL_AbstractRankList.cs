using OBDAL;
using OBModel;
using BizPublic;

namespace PELTEZO
{
	/// <summary>
	/// 任务的概要排名
	/// </summary>
	public class BLL_AbstractRankList:BLL_OB<MD_AbstractRankList,DAL_AbstractRankListcs>
	{		
			
	}
}
