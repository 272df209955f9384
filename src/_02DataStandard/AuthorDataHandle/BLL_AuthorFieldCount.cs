/*
 * Pairs MD_AuthorFieldCount with DAL_AuthorFieldCount through BLL_OB and adds no members.
 */
using OBModel._02DataStandard;
using OBDAL._02DataStandard.AuthorDataHandle;

namespace PELTEZO._02DataStandard.AuthorDataHandle
{
    public class BLL_AuthorFieldCount : BLL_OB<MD_AuthorFieldCount, DAL_AuthorFieldCount>
    {
    }
}
