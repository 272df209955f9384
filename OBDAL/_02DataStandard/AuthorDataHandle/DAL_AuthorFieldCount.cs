/*
 * Serves MD_AuthorFieldCount through the DAL_OB base, adding no commands of its own.
 */
using OBModel._02DataStandard;

namespace OBDAL._02DataStandard.AuthorDataHandle
{
    public class DAL_AuthorFieldCount : DAL_OB<MD_AuthorFieldCount>
    {
    }
}
