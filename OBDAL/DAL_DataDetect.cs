using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_DataDetect : DAL_OB<MD_DataDetect>
    {
        public override DataTable GetDataTable(MD_DataDetect md)
        {
            switch (md.CmdType)
            {
                case 1: // the supplier's book-data tasks of the data date
                    return DAL_GlbVar.GetDataTable("SELECT sysId FROM LoadData_Task WHERE BookDate = @bookDate AND SupID = @supId ORDER BY sysId", md);
            }
            return base.GetDataTable(md);
        }

        public override int Update(MD_DataDetect md)
        {
            switch (md.CmdType)
            {
                case 3: // the column named field of the books in the list
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookInfo SET [" + md.field.Replace("]", "]]") + "] = @batFlag WHERE (',' || @bookIds || ',') LIKE ('%,' || BookID || ',%')", md);
            }
            return base.Update(md);
        }
    }
}
