/*
 * Binds MD_AB_FileNoNewBook to DAL_OB and adds or overrides no member.
 */
using OBModel._09AdvancedBook.Collect;

namespace OBDAL._09AdvancedBook.Collect
{
    public class DAL_AB_FileNoNewBook : DAL_OB<MD_AB_FileNoNewBook>
    {
    }
}
