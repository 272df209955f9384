/*
 * Binds MD_StoreBookInfoQry to DAL_StoreBookInfoQry through BLL_OB and adds no members.
 */
using OBModel;
using OBDAL;

namespace PELTEZO
{
	public class BLL_StoreBookInfoQry:BLL_OB<MD_StoreBookInfoQry,DAL_StoreBookInfoQry>
	{
	}
}
