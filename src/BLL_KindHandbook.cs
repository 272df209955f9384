/*
 * Returns the first cell of the first row that DAL_KindHandbook yields for the inherited MD model,
 * or an empty string when the table is null or empty.
 */
using System.Data;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// BLL_KindHandbook 的摘要说明
    /// </summary>
    public class BLL_KindHandbook : BLL_OB<MD_KindHandbook, OBDAL.DAL_KindHandbook>
    {
        public string GetKindHandbook()
        {
            DataTable dt = new OBDAL.DAL_KindHandbook().GetDataTable(MD);
            if (dt != null && dt.Rows.Count > 0)
            {
                return dt.Rows[0][0].ToString();
            }
            else
            {
                return "";
            }
        }
    }
}
