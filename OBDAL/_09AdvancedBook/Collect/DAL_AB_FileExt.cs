/*
 * Binds MD_AB_FileExt to DAL_OB and adds or overrides no member.
 */
using OBModel._09AdvancedBook.Collect;

namespace OBDAL._09AdvancedBook.Collect
{
    public class DAL_AB_FileExt : DAL_OB<MD_AB_FileExt>
    {
    }
}
