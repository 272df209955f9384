/*
 * Business class for MD_BookAuthorInfoLog with its DAL; BLL_OB supplies all behavior.
 */
using OBModel._02DataStandard.AuthorDataHandle.AuthorInfoLog;
using OBDAL._02DataStandard.AuthorDataHandle.AuhtorInfoLog;
namespace PELTEZO._02DataStandard.AuthorDataHandle.AuthorInfoLog
{
	public class BLL_BookAuthorInfoLog  : BLL_OB<MD_BookAuthorInfoLog , DAL_BookAuthorInfoLog >
	{

	}
}
