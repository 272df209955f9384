/*
 * Serves MD_BookAuthorInfoLog through the DAL_OB base, adding no commands of its own.
 */
using OBModel._02DataStandard.AuthorDataHandle.AuthorInfoLog;

namespace OBDAL._02DataStandard.AuthorDataHandle.AuhtorInfoLog
{
    public class DAL_BookAuthorInfoLog : DAL_OB<MD_BookAuthorInfoLog>
    {
    }
}
