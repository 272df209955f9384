/*
 * Serves MD_AuthorStandardTaskDetail through the DAL_OB base, adding no commands of its own.
 */
using OBModel._02DataStandard.AuthorDataHandle;

namespace OBDAL._02DataStandard.AuthorDataHandle
{
    public class DAL_AuthorStandardTaskDetail : DAL_OB<MD_AuthorStandardTaskDetail>
    {
    }
}
