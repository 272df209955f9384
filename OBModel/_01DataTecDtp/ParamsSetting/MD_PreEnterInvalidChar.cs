/*
 * Adds an integer id and string name and value to MD_OB.
 */
namespace OBModel._01DataTecDtp.ParamsSetting
{
    public class MD_PreEnterInvalidChar : MD_OB
    {
        public int id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
}
