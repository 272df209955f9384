/*
 * Business-layer class for MD_CommStringReplace that adds one shared model instance, exposed
 * through _task, to the inherited BLL_OB operations.
 */
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// BLL_CommStringReplace 的摘要说明
    /// </summary>
    public class BLL_CommStringReplace : BLL_OB<MD_CommStringReplace,OBDAL.DAL_CommStringReplace>
    {
        private MD_CommStringReplace Task = new MD_CommStringReplace();
        public MD_CommStringReplace _task
        {
            get { return this.Task; }
            set { this.Task = value; }
        }
    }
}
