/*
 * Binds MD_StdKind_Log to DAL_StdKind_Log through BLL_OB and keeps an extra MD_StdKind_Log
 * instance that callers read or replace through mdStdKind.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    public class BLL_StdKind_Log : BLL_OB<MD_StdKind_Log, DAL_StdKind_Log>
    {
        private MD_StdKind_Log MDStdKind = new MD_StdKind_Log();

        public MD_StdKind_Log mdStdKind
        {
            get
            {
                return MDStdKind;
            }
            set
            {
                MDStdKind = value;
            }
        }

    }
}
