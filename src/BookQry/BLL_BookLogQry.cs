/*
 * Binds MD_BookLogQry to DAL_BookLogQry through BLL_OB and adds no members of its own.
 */
using OBModel.BookQry;

namespace PELTEZO.BookQry
{
    public class BLL_BookLogQry : PELTEZO.BLL_OB<MD_BookLogQry, OBDAL.BookQry.DAL_BookLogQry> 
    {
      
        public BLL_BookLogQry()
		{		
		}
    } 
}
