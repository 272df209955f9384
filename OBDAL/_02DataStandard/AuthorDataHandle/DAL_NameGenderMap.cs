/*
 * Serves MD_NameGenderMap through the DAL_OB base, adding no commands of its own.
 */
using OBModel._02DataStandard.AuthorDataHandle;

namespace OBDAL._02DataStandard.AuthorDataHandle
{
    public class DAL_NameGenderMap : DAL_OB<MD_NameGenderMap>
    {
    }
}
