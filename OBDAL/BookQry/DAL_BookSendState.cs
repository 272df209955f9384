/*
 * Data access for MD_BookSendState models, adding nothing to DAL_OB's inherited behaviour.
 */
using OBModel.BookQry;

namespace OBDAL.BookQry
{
    public class DAL_BookSendState : DAL_OB<MD_BookSendState>
    {
    }
}
