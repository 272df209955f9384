/*
 * Binds MD_AuthorStandardOnline to DAL_AuthorStandardOnline through BLL_OB and adds no members of
 * its own.
 */
using OBDAL._02DataStandard.AuthorDataHandle;
using OBModel._02DataStandard.AuthorDataHandle;

namespace PELTEZO._02DataStandard.AuthorDataHandle
{
    public class BLL_AuthorStandardOnline : BLL_OB<MD_AuthorStandardOnline, DAL_AuthorStandardOnline>
    {
    
    }
}
