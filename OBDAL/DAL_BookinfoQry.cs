using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_BookinfoQry : DAL_OB<MD_BookinfoQry>
    {
        private DataTable mTable;

        public override int Update(MD_BookinfoQry md)
        {
            switch (md.CmdType)
            {
                case 1: // the status of the books in the list
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookInfo SET StatusID = @bookType WHERE (',' || @bookid || ',') LIKE ('%,' || BookID || ',%')", md);
            }
            return base.Update(md);
        }

        /// <summary>The books of the caller's condition; the table is the one ReSetColChangingEvt hooks.</summary>
        public override DataTable GetDataTable(MD_BookinfoQry md)
        {
            mTable = DAL_GlbVar.GetDataTable("SELECT * FROM OB_BookInfo WHERE 1=1 " + md.sqlCondition, md);
            return mTable;
        }

        /// <summary>From now on a cell changed in the table last returned is saved to its book and logged (hooked once, however often called).</summary>
        public void ReSetColChangingEvt()
        {
            if (mTable == null)
                return;
            mTable.ColumnChanging -= SaveChange;
            mTable.ColumnChanging += SaveChange;
        }

        private void SaveChange(object sender, DataColumnChangeEventArgs e)
        {
            object old = e.Row[e.Column];
            if (e.Row.RowState == DataRowState.Detached || e.Column.ColumnName == "BookID" || Equals(old, e.ProposedValue))
                return;
            DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookInfo SET [" + e.Column.ColumnName + "] = @value WHERE BookID = @BookID", new { value = e.ProposedValue, BookID = e.Row["BookID"] });
            DAL_GlbFunc.SaveBookInfoLog("OB_BookInfo", e.Column.ColumnName, e.Row["BookID"].ToString(), old, e.ProposedValue);
        }
    }
}
