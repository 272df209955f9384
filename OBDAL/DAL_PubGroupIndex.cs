/*
 * Adds nothing to DAL_OB, so its default queries run on table PubGroupIndex.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_PubGroupIndex : DAL_OB<MD_PubGroupIndex>
    {
    }
}
