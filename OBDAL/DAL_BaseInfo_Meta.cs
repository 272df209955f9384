/*
 * Checks whether a value already exists under a field: command 1 needs fvalue and fieldName to
 * match together; other command types go to DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_Meta : DAL_OB<MD_BaseInfo_Meta>
    {
        public override object Scalar(MD_BaseInfo_Meta md)
        {
            switch (md.CmdType)
            {
                case 1: // the value under this field
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Meta WHERE fvalue = @fvalue AND fieldName = @fieldName", md);
            }
            return base.Scalar(md);
        }
    }
}
