/*
 * Binds MD_StandardKindFilter to DAL_StandardKindFilter through BLL_OB and keeps a replaceable
 * MD_StandardKindFilter instance in MdStdKind. GetDataTable(t) is overridden only to pass straight
 * to the base version.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;
using System.Data;

namespace PELTEZO.Standard
{
    public class BLL_StandardKindFilter : BLL_OB<MD_StandardKindFilter, DAL_StandardKindFilter>
    {
        private MD_StandardKindFilter _mdstdkind = new MD_StandardKindFilter();
        public MD_StandardKindFilter MdStdKind
        {
            get
            {
                return _mdstdkind;
            }
            set
            {
                _mdstdkind = value;
            }
        }
        public override System.Data.DataTable GetDataTable(MD_StandardKindFilter t)
        {
            return base.GetDataTable(t);
        }
    }
}
