using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using OBModel;

namespace OBDAL
{
    /// <summary>
    /// The bulk update of book records (OB_BookInfo) from a file: the book of a row, the names turned
    /// into ids (LoadData_NameID), the row's update and the tasks it is written under (LoadData_Task).
    /// </summary>
    public class DAL_LoadDataFromFile : DAL_OB<MD_LoadDataFromFile>
    {
        /// <summary>typename (the id field: COUNTRYID, BOOKBINDINGID, …), name_C, ID.</summary>
        public DataTable getValueFromID()
        {
            return DAL_GlbVar.GetDataTable("SELECT typename, name_C, ID FROM LoadData_NameID", null);
        }

        /// <summary>Opens a task; its sysId.</summary>
        public int Load2NewTask_I(int bookDate, int supId)
        {
            DAL_GlbVar.ExecuteNonQuery("INSERT INTO LoadData_Task (BookDate, SupID, BgnTime) VALUES (@bookDate, @supId, datetime('now', 'localtime'))",
                new { bookDate, supId });
            return (int)DAL_GlbVar.Conn.LastInsertRowId;
        }

        /// <summary>Closes a task with its counts.</summary>
        public void Load2NewTask_U(int sysId, int bookNum, int updateNum, int newNum, int errorNum)
        {
            DAL_GlbVar.ExecuteNonQuery(@"UPDATE LoadData_Task SET BookNum = @bookNum, UpdateNum = @updateNum, NewNum = @newNum, ErrorNum = @errorNum,
                EndTime = datetime('now', 'localtime') WHERE sysId = @sysId", new { sysId, bookNum, updateNum, newNum, errorNum });
        }

        public override DataTable GetDataTable(MD_LoadDataFromFile md)
        {
            switch (md.CmdType)
            {
                case 1: // the book of the row
                    return DAL_GlbVar.GetDataTable("SELECT BookID, Title FROM OB_BookInfo WHERE BookID = @bookId", md);
            }
            return base.GetDataTable(md);
        }

        /// <summary>
        /// The row's values into the book, each by its rule (补项: only where the book has none; 替换:
        /// over it; a name beside an id field by the id field's rule), the role flag with the credit
        /// where asked; the book noted under the task. 1 where the book was updated.
        /// </summary>
        public override int Update(MD_LoadDataFromFile md)
        {
            switch (md.CmdType)
            {
                case 1:
                    List<string> sets = new List<string>();
                    List<object> values = new List<object>();
                    foreach (HeaderData hd in md.rowData)
                    {
                        HeaderData rule = hd.mFieldType == "00" ? md.rowData.FirstOrDefault(h => h.mFieldName_En == hd.mFieldName_En + "ID") ?? hd : hd;
                        string col = "\"" + hd.mFieldName_En.Replace("\"", "\"\"") + "\"";
                        string p = "@v" + values.Count;
                        sets.Add(rule.mUType == UType.替换 ? col + " = " + p : col + " = CASE WHEN IFNULL(" + col + ", '') = '' THEN " + p + " ELSE " + col + " END");
                        bool blank = hd.mFieldValue == null || hd.mFieldValue.ToString().Trim() == "";
                        values.Add(blank && (hd.mFieldType ?? "").StartsWith("1") ? null : hd.mFieldValue);
                        if (md.SetRoleFalg2 && hd.mFieldName_En.ToUpper() == "ORIAUTHOR")
                            sets.Add("AuthorRoleFlag = @NewRoleFlag");
                    }
                    if (sets.Count == 0)
                        return 0;
                    int count;
                    using (SQLiteCommand cmd = DAL_GlbVar.Command("UPDATE OB_BookInfo SET " + string.Join(", ", sets) + " WHERE BookID = @bookId", md))
                    {
                        for (int i = 0; i < values.Count; i++)
                            cmd.Parameters["@v" + i].Value = values[i] ?? DBNull.Value;
                        count = cmd.ExecuteNonQuery();
                    }
                    if (count == 1)
                        DAL_GlbVar.ExecuteNonQuery("INSERT INTO LoadData_TaskBook (sysId, BookID) VALUES (@sysId, @bookId)", md);
                    return count;
            }
            return base.Update(md);
        }
    }
}
