/*
 * Holds one MD_StandardKind instance, exposed through mdStdKind. Its GetDataTable and GetDataSet
 * overrides return the base BLL_OB results unchanged.
 */
using System.Data;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// BLL_StandardKind 的摘要说明
    /// </summary>
    public class BLL_StandardKind : BLL_OB<MD_StandardKind,OBDAL.DAL_StandardKind>
    {
        private MD_StandardKind MdStdKind = new MD_StandardKind();
        public MD_StandardKind mdStdKind
        {
            get
            {
                return MdStdKind;
            }
            set
            {
                MdStdKind = value;
            }
        }
        public override DataTable GetDataTable(MD_StandardKind t)
        {
            return base.GetDataTable(t);
        }
        public override DataSet GetDataSet(MD_StandardKind t)
        {
            return base.GetDataSet(t);
        }
    }
}
