/*
 * Binds MD_StdPlotCpy to DAL_StdPlotCpy through BLL_OB and keeps an extra MD_StdPlotCpy instance
 * that callers read or replace through mdTask.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    public class BLL_StdPlotCpy : BLL_OB<MD_StdPlotCpy, DAL_StdPlotCpy>
    {
        private MD_StdPlotCpy MdTask = new MD_StdPlotCpy();

        public MD_StdPlotCpy mdTask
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
