/*
 * Business-layer class for MD_DataEnter records that adds one shared model instance, exposed
 * through _task, to the inherited BLL_OB operations.
 */
using OBModel;
using OBDAL;
using PELTEZO.Common;
using CommonLib;

namespace PELTEZO
{
    /// <summary>
    /// BLL_DataEnter 的摘要说明
    /// </summary>
    public class BLL_DataEnter : BLL_OB<MD_DataEnter, DAL_DataEnter>
    {
        private MD_DataEnter Task = new MD_DataEnter();
        public MD_DataEnter _task
        {
            get { return this.Task; }
            set { this.Task = value; }
        }
    }
}
