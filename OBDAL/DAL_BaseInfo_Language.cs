/*
 * Checks whether a language name is already stored: command 1 selects 1 for a matching row; every
 * other command type goes to DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_Language : DAL_OB<MD_BaseInfo_Language>
    {
        public override object Scalar(MD_BaseInfo_Language md)
        {
            switch (md.CmdType)
            {
                case 1: // the language of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Language WHERE languageName = @languageName", md);
            }
            return base.Scalar(md);
        }
    }
}
