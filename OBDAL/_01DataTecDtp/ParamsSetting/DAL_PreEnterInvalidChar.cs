using OBModel._01DataTecDtp.ParamsSetting;

namespace OBDAL._01DataTecDtp.ParamsSetting
{
    public class DAL_PreEnterInvalidChar : DAL_OB<MD_PreEnterInvalidChar>
    {
        public override object Scalar(MD_PreEnterInvalidChar md)
        {
            switch (md.CmdType)
            {
                case 1: // what refers to the entry: nothing in the system keeps a reference to an invalid-char entry
                    return null;
                case 2: // the entry of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM PreEnterInvalidChar WHERE name = @name", md);
                case 3: // the entry of this character
                    return DAL_GlbVar.Scalar("SELECT 1 FROM PreEnterInvalidChar WHERE value = @value", md);
            }
            return base.Scalar(md);
        }
    }
}
