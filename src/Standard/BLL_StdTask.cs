/*
 * Binds MD_StdTask to DAL_StdTask through BLL_OB and keeps an extra MD_StdTask instance that
 * callers read or replace through mdTask.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    public class BLL_StdTask : BLL_OB<MD_StdTask, DAL_StdTask>
    {
        private MD_StdTask MdTask = new MD_StdTask();

        public MD_StdTask mdTask
        {
            get
            {
                return MdTask;
            }
            set
            {
                MdTask = value;
            }
        }
    }
}
