using System.Data;
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_OBKindInfo : DAL_OB<MD_BaseInfo_OBKindInfo>
    {
        public override DataTable GetDataTable(MD_BaseInfo_OBKindInfo md)
        {
            switch (md.CmdType)
            {
                case 2: // the kinds of this ID and name, with their level and parent
                    return DAL_GlbVar.GetDataTable("SELECT Kind, KindVoidName, kindlevel, superior FROM BaseInfo_OBKindInfo WHERE Kind = @Kind AND KindVoidName = @KindVoidName", md);
            }
            return base.GetDataTable(md);
        }
    }
}
