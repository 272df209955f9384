using System.Data;
using System.Data.SQLite;
using System.Linq;
using OBModel._02DataStandard.AuthorDataHandle;

namespace OBDAL._02DataStandard.AuthorDataHandle
{
    /// <summary>
    /// The authors (OB_AuthorInfo): pages for the standardising, a profile under the import file's headers
    /// (国籍, 星座 and 性别 as IDs), the upsert of the file's rows, the true-ID checks; sub-marks of Sys_MarkInfo.
    /// </summary>
    public class DAL_StandardAuthorInfo : DAL_OB<MD_StandardAuthorInfo>
    {
        /// <summary>The profile file's headers and their columns.</summary>
        private static readonly string[,] Fields =
        {
            { "作者名称", "AuthorName" }, { "外文名", "Author_E" }, { "别名", "Alias" }, { "国籍", "CountryID" }, { "出生地", "BirthPlace" },
            { "民族", "Nation" }, { "出生日期", "BirthDate" }, { "逝世日期", "DeathDate" }, { "职业", "Occupation" }, { "毕业院校", "School" },
            { "主要成就", "Achievement" }, { "代表作品", "Works" }, { "职务", "Post" }, { "作者简介", "AuthorIntroduction" }, { "星座", "ConstellationID" },
            { "信仰", "Belief" }, { "血型", "BloodType" }, { "性别", "Gender" }, { "作品风格", "WorkStyle" }, { "人物评价", "Evaluation" },
            { "链接", "Link" }, { "人物选择", "PersonChoice" }
        };

        private static string Each(string format, string separator)
        {
            return string.Join(separator, Enumerable.Range(0, Fields.GetLength(0)).Select(i => string.Format(format, Fields[i, 0], Fields[i, 1])));
        }

        /// <summary>Runs sql once for each row of the table, its @Name parameters bound from the row's columns.</summary>
        internal static int EachRow(DataTable dt, string sql)
        {
            int count = 0;
            foreach (DataRow row in dt.Rows)
                using (SQLiteCommand cmd = DAL_GlbVar.Command(sql, null))
                {
                    foreach (SQLiteParameter p in cmd.Parameters)
                        p.Value = row[p.ParameterName.Substring(1)];
                    count += cmd.ExecuteNonQuery();
                }
            return count;
        }

        public override DataSet GetDataSet(MD_StandardAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 9: // [0] the number of authors, [1] the page from minAuthorID
                    return DAL_GlbVar.GetDataSet(@"SELECT COUNT(*) FROM OB_AuthorInfo;
                        SELECT AuthorID, AuthorName, Author_E, AuthorIntroduction FROM OB_AuthorInfo WHERE AuthorID >= @minAuthorID ORDER BY AuthorID LIMIT 1000", md);
            }
            return base.GetDataSet(md);
        }

        public override DataTable GetDataTable(MD_StandardAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 14: // the author's profile under the file's headers, with the number of portraits
                    return DAL_GlbVar.GetDataTable("SELECT " + Each("{1} AS {0}", ", ")
                        + ", (SELECT COUNT(*) FROM OB_AuthorImage i WHERE i.AuthorID = a.AuthorID) AS ImageCount FROM OB_AuthorInfo a WHERE AuthorID = @AuthorID", md);
                case 16: // the marks under SupMarkID
                    return DAL_GlbVar.GetDataTable("SELECT MarkID, MarkName, SupMarkID, Levels, IsPrize FROM Sys_MarkInfo WHERE SupMarkID = @SupMarkID ORDER BY MarkID", md);
            }
            return base.GetDataTable(md);
        }

        public override int Insert(MD_StandardAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 15: // the file's rows: new authors added, known ones overwritten
                    return EachRow(md.AuthorUpdateDate, "INSERT INTO OB_AuthorInfo (AuthorID, " + Each("{1}", ", ") + ") VALUES (@作者ID, " + Each("@{0}", ", ")
                        + ") ON CONFLICT (AuthorID) DO UPDATE SET " + Each("{1} = excluded.{1}", ", "));
            }
            return base.Insert(md);
        }

        public override int Update(MD_StandardAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 10: // the author's changed columns
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE OB_AuthorInfo SET " + md.UpdateSql.TrimEnd(',') + " WHERE AuthorID = @AuthorID", md);
            }
            return base.Update(md);
        }

        public override object Scalar(MD_StandardAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 19: // a value where TrueID cannot be the author's true ID: the author itself, or an author that has a true ID of its own
                    return DAL_GlbVar.Scalar(@"SELECT 1 WHERE CAST(@TrueID AS INT) = CAST(@AuthorID AS INT)
                        OR EXISTS (SELECT 1 FROM OB_AuthorInfo WHERE AuthorID = @TrueID AND IFNULL(TrueID, 0) > 0)", md);
                case 20: // the author of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_AuthorInfo WHERE AuthorID = @TrueID", md);
            }
            return base.Scalar(md);
        }
    }
}
