/*
 * Imports keyword rules into ProjectKindMapInfo: Insert with EnumCmdType.Insert writes each
 * md.ImportData row in one transaction, and any other CmdType goes to DAL_OB.
 */
using System.Data;
using System.Data.SQLite;
using OBModel._02DataStandard.SubjectKind;
using OBSystem2014.Core.Entity;

namespace OBDAL._02DataStandard.SubjectKind
{
    public class DAL_ProjectKindMapInfo : DAL_OB<MD_ProjectKindMapInfo>
    {
        public override int Insert(MD_ProjectKindMapInfo md)
        {
            switch (md.CmdType)
            {
                case EnumCmdType.Insert: // the rules of md.ImportData; a rule already there is kept once
                    int count = 0;
                    using (SQLiteTransaction tran = DAL_GlbVar.Conn.BeginTransaction())
                    {
                        // OR IGNORE skips a row that breaks a uniqueness constraint and adds 0, so
                        // 10 rows with 2 clashes give a count of 8.
                        foreach (DataRow dr in md.ImportData.Rows)
                            count += DAL_GlbVar.ExecuteNonQuery("INSERT OR IGNORE INTO ProjectKindMapInfo (KindID, Keyword, Priority, ContainType) VALUES (@KindID, @Keyword, @Priority, @ContainType)",
                                new { KindID = dr["分类ID"], Keyword = dr["关键词"], Priority = dr["优先级"], ContainType = dr["包含类型"] });
                        tran.Commit();
                    }
                    return count;
            }
            return base.Insert(md);
        }
    }
}
