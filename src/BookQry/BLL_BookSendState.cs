/*
 * Adds a settable BookSendState property to the base class; its backing field starts as a new
 * model, so the getter returns an object until null is assigned.
 */
using OBDAL.BookQry;
using OBModel.BookQry;

namespace PELTEZO.BookQry
{
    public class BLL_BookSendState : BLL_OB<MD_BookSendState, DAL_BookSendState>
    {
        private MD_BookSendState _booksendstate = new MD_BookSendState();

        public MD_BookSendState BookSendState
        {
            get { return _booksendstate; }
            set { _booksendstate = value; }
        }
    }
}
