/*
 * Binds MD_ProjectDictionary to DAL_OB and adds or overrides no member.
 */
using OBModel._02DataStandard.SubjectKind;

namespace OBDAL._02DataStandard.SubjectKind
{
    public class DAL_ProjectDictionary : DAL_OB<MD_ProjectDictionary>
    {
    }
}
