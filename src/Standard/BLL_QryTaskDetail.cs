/*
 * Binds MD_QryTaskDetail to DAL_QryTaskDetail through BLL_OB and keeps an extra MD_QryTaskDetail
 * instance that callers read or replace through mdDetail.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    public class BLL_QryTaskDetail : BLL_OB<MD_QryTaskDetail, DAL_QryTaskDetail>
    {
        private MD_QryTaskDetail MdDetail = new MD_QryTaskDetail();

        public MD_QryTaskDetail mdDetail
        {
            get
            {
                return MdDetail;
            }
            set
            {
                MdDetail = value;
            }
        }
    }
}
