/*
 * Runs batch jobs over the author, translator and illustrator fields of books. FormatHistoryAuthor
 * pages through books and lets FormatAuthor write one cleanup rule per raw value that needs
 * changing, such as a placeholder, a stripped suffix or a removed bracket. InitOriginalAuthor
 * pages through books the same way and splits each field into separate names through SplitAuthor
 * and AnalyzeAuthor, writing one row per name with its position and country data. Both jobs page
 * by keeping MD.MaxBookID as the largest BookID seen, then commit each batch with a final Insert
 * that has CopyToDB set. The shared MD model carries all parameters, so the order of the field
 * assignments matters.
 */
using OBDAL._02DataStandard.AuthorDataHandle;
using OBModel._02DataStandard.AuthorDataHandle;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using CommonLib;
using OBSystem2014.Core.Entity;

namespace PELTEZO._02DataStandard.AuthorDataHandle
{
    public class BLL_OriginalAuthorInfo : BLL_OB<MD_OriginalAuthorInfo, DAL_OriginalAuthorInfo>
    {
        /// <summary>
        /// Raw values that FormatAuthor passes over untouched; it is refilled at the start of each
        /// FormatHistoryAuthor run.
        /// </summary>
        List<string> SpecialAuthor = new List<string>();
        private void InitSpecialAuthor()
        {
            SpecialAuthor.Clear();
            SpecialAuthor.Add("E2K");
            SpecialAuthor.Add("Editorial Sol90 S.L.");
            SpecialAuthor.Add("LOST7");
            SpecialAuthor.Add("Beauty4");
            SpecialAuthor.Add("1x.com");
            SpecialAuthor.Add("3DTotal");
        }

        /// <summary>
        /// Progress callback that receives the total count, the number processed so far and a step
        /// value.
        /// </summary>
        public delegate void ShowProgressHandler(int cnt, int cur, Int32 step);
        /// <summary>
        /// Pages through books in batches of 10000, sends each non-empty field through
        /// FormatAuthor, then commits the batch.
        /// </summary>
        public void FormatHistoryAuthor(ShowProgressHandler fun)
        {
            MD.ContainStandardBook = true;
            MD.TopN = 10000;

            InitSpecialAuthor();

            MD.CmdType = 2;
            // Command 2 as a scalar gives the total that is reported to the progress callback.
            int cntTop = System.Convert.ToInt32(Scalar(MD));

            int processed = 0;
            MD.MaxBookID = 0;
            MD.CmdType = 1;
            DataTable books = GetDataTable(MD);
            while (books.Rows.Count > 0)
            {
                // Collects the batch's IDs as a comma list with a trailing comma, for example
                // "5,9,12,", and is reset for each batch.
                MD.BookIDs = "";
                foreach (DataRow row in books.Rows)
                {
                    processed++;
                    fun(cntTop, processed, 1000);

                    MD.BookID = System.Convert.ToInt32(row["BookID"]);
                    MD.BookIDs = MD.BookIDs + MD.BookID.ToString()+",";

                    FormatAuthor("Author", row["Author"]);
                    FormatAuthor("Translator", row["Translator"]);
                    FormatAuthor("Illustrator", row["Illustrator"]);

                    // The largest BookID seen becomes the paging key for the next batch query.
                    if (MD.MaxBookID < MD.BookID)
                    {
                        MD.MaxBookID = MD.BookID;
                    }
                }
                // FormatAuthor sets CopyToDB to false for its rule inserts, so it is set back to
                // true here to mark the batch-level insert.
                MD.CopyToDB = true;
                MD.CmdType = 2;
                Insert(MD);

                MD.CmdType = 1;
                books = GetDataTable(MD);
                // The loop also ends when the next query returns no rows.
                if (books == null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Decides whether a raw field value needs a cleanup rule; when it does, it inserts
        /// OldValue and NewValue with command 2, and when the value is acceptable it writes
        /// nothing.
        /// </summary>
        private void FormatAuthor(string FieldName, object OldValue)
        {
            if (OldValue == System.DBNull.Value || OldValue == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(OldValue.ToString()))
            {
                return;
            }
            // Matching is exact and uses the untrimmed value.
            if (SpecialAuthor.Contains(OldValue.ToString()))
            {
                return;
            }

            MD.CopyToDB = false;
            MD.FieldName = FieldName;
            MD.OldValue = OldValue.ToString();
            // Tabs become spaces, and full-width parentheses, square brackets and 【】 all become
            // ASCII ( ), so the later bracket rules only have to handle ( and ).
            string strKey = MD.OldValue.Replace("\t", " ").Trim();

            strKey = strKey.Replace('（', '(').Replace('）', ')');
            strKey = strKey.Replace('[', '(').Replace(']', ')');
            strKey = strKey.Replace('【', '(').Replace('】', ')');

            // Remark labels the text as English only, mixed Chinese and English, or Chinese.
            if (StringUtil.CheckOnlyEnglish(strKey))
            {
                MD.Remark = "英文";
            }
            else if (StringUtil.CheckContainLetter(strKey))
            {
                MD.Remark = "中文+英文";
            }
            else
            {
                MD.Remark = "中文";
            }


            if (FieldName == "Translator")
            {
                // "--" is already the translator placeholder, so nothing is written for it.
                if (strKey == "--")
                {
                    return;
                }
                else if (strKey == "-" || strKey == "---" || strKey == "/" || strKey == "\\" || strKey == "－－" || strKey == "——" || strKey == "—" || strKey == "无")
                {
                    MD.NewValue = "--";
                    MD.CmdType = 2;
                    Insert(MD);
                    return;
                }
                else if (strKey.EndsWith("等译"))
                {
                    // Drops the two-character suffix "等译", so "ABC等译" becomes "ABC".
                    MD.NewValue = strKey.Substring(0, strKey.Length - 2);
                    MD.CmdType = 2;
                    Insert(MD);
                    return;
                }
                else if (strKey.EndsWith("译") && strKey.Replace(" ", "").Length > 3)
                {
                    MD.NewValue = strKey.Substring(0, strKey.Length - 1);
                    MD.CmdType = 2;
                    Insert(MD);
                    return;
                }
            }

            // Values judged to be junk are cleared with an empty NewValue. These are a single
            // character, a whitespace-only original, digits only once symbols are removed, fewer
            // than two characters once symbols and spaces are removed, or digits mixed with text
            // that, after digits, symbols and spaces are removed, passes CheckOnlyLetter.
            if (strKey.Length == 1 ||
                (strKey.Length == 0 && MD.OldValue.Length > 0) ||
                StringUtil.CheckOnlyNumber(StringUtil.RemoveAllSymbol(strKey)) ||
                StringUtil.RemoveAllSymbol(strKey).Replace(" ", "").Length < 2 ||
                (StringUtil.CheckContainNumber(strKey) && StringUtil.CheckOnlyLetter(StringUtil.RemoveAllSymbol(StringUtil.RemoveAllNumber(strKey)).Replace(" ", ""))))
            {
                MD.NewValue = "";
                MD.CmdType = 2;
                Insert(MD);
                return;
            }
            else if (strKey.Length> 2 && strKey.Replace(" ","").Length == 2)
            {
                MD.NewValue = strKey.Replace(" ", "");
                MD.CmdType = 2;
                Insert(MD);
                return;
            }
            else if (strKey.IndexOf('，') > -1)
            {
                // Replaces full-width commas with ASCII commas and writes that as the whole rule,
                // so the bracket rules below are skipped.
                MD.NewValue = strKey.Replace("，", ",");
                MD.CmdType = 2;
                Insert(MD);
                return;
            }

            bool leaveUnwritten = true;
            // Bracket rules: each case that sets a NewValue clears leaveUnwritten. A balanced pair
            // that does not start the value, or that ends it, is left as it is.
            if (strKey.IndexOf("(") > -1 || strKey.IndexOf(")") > -1)
            {
                if (strKey.StartsWith("("))
                {
                    if (strKey.IndexOf(")") > 0)
                    {
                        // Text between the leading "(" and the first ")".
                        string bracketText = strKey.Substring(1, strKey.IndexOf(")") - 1);
                        // Bracket text is kept if it has letters and more than three characters,
                        // or has five or more characters; otherwise the text after it is kept, so
                        // "(US)Smith" becomes "Smith".
                        if ((StringUtil.CheckContainLetter(bracketText) && bracketText.Length > 3) || bracketText.Length >= 5)
                        {
                            MD.NewValue = bracketText;
                        }
                        else
                        {
                            MD.NewValue = strKey.Substring(strKey.IndexOf(")") + 1);
                        }
                    }
                    else
                    {
                        // An unclosed leading "(" is simply dropped.
                        MD.NewValue = strKey.Substring(1);
                    }
                    leaveUnwritten = false;
                }
                else if (strKey.IndexOf("(") > 0 && strKey.IndexOf(")") < 0)
                {
                    // An unclosed "(" later in the value cuts the value at that point.
                    MD.NewValue = strKey.Substring(0, strKey.IndexOf("("));
                    leaveUnwritten = false;
                }
                else if (strKey.EndsWith(")"))
                {
                    if (strKey.IndexOf("(") < 0)
                    {
                        MD.NewValue = strKey.TrimEnd(')');
                        leaveUnwritten = false;
                    }
                    else
                    {
                        leaveUnwritten = true;
                    }
                }
                else if (strKey.IndexOf("(") < 0 && strKey.IndexOf(")") > 0)
                {
                    // A ")" with no "(" anywhere keeps only the text after it.
                    MD.NewValue = strKey.Substring(strKey.IndexOf(")") + 1);
                    leaveUnwritten = false;
                }
                else
                {
                    leaveUnwritten = true;
                }

                if (!leaveUnwritten)
                {
                    // Trims commas left at either end after cutting at a bracket.
                    MD.NewValue = MD.NewValue.Trim(',');
                    MD.CmdType = 2;
                    Insert(MD);
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds the split author rows: it pages through books 1000 at a time and sends author,
        /// translator and illustrator through AnalyzeAuthor.
        /// </summary>
        public void InitOriginalAuthor(ShowProgressHandler fun)
        {
            MD.CmdType = 2;
            // Runs update command 2 once before any batch is read.
            UpDate(MD);

            MD.ContainStandardBook = true;
            MD.TopN = 1000;

            MD.CmdType = 2;
            int cntTop = System.Convert.ToInt32(Scalar(MD));

            int processed = 0;
            MD.MaxBookID = 0;
            MD.CmdType = 1;
            // The batch table is stored on MD itself, so the command 3 insert inside the loop
            // receives the whole current batch.
            MD.OB_BookInfo_AuthorInfo = GetDataTable(MD);
            while (MD.OB_BookInfo_AuthorInfo.Rows.Count > 0)
            {
                MD.CmdType = 3;
                Insert(MD);

                foreach (DataRow row in MD.OB_BookInfo_AuthorInfo.Rows)
                {
                    processed++;
                    fun(cntTop, processed, 1000);

                    MD.BookID = System.Convert.ToInt32(row["BookID"]);

                    /*作者*/
                    MD.Author_E = (row["Author_E"] == System.DBNull.Value ? "" : row["Author_E"].ToString());
                    // A null CountryID becomes 0, which AnalyzeAuthor treats like the listed IDs
                    // when it fills names after the first.
                    MD.CountryID = (row["CountryID"] == System.DBNull.Value ? 0 : System.Convert.ToInt32(row["CountryID"]));
                    MD.AuthorName = (row["Author"] == System.DBNull.Value ? "" : row["Author"].ToString());
                    MD.AuthorIntroduction = (row["AuthorIntroduction"] == System.DBNull.Value ? "" : row["AuthorIntroduction"].ToString());
                    MD.AuthorType = 0;
                    AnalyzeAuthor();
                    // Translator and illustrator carry no English name or country, so these fields
                    // are cleared before each of those calls.
                    MD.Author_E = "";
                    MD.CountryID = 0;
                    MD.AuthorName = (row["Translator"] == System.DBNull.Value ? "" : row["Translator"].ToString());
                    MD.AuthorIntroduction = (row["TranslatorIntroduction"] == System.DBNull.Value ? "" : row["TranslatorIntroduction"].ToString());
                    MD.AuthorType = 1;
                    AnalyzeAuthor();
                    MD.Author_E = "";
                    MD.CountryID = 0;
                    MD.AuthorName = (row["Illustrator"] == System.DBNull.Value ? "" : row["Illustrator"].ToString());
                    MD.AuthorIntroduction = "";
                    MD.AuthorType = 2; //插画家	
                    AnalyzeAuthor();

                    if (MD.MaxBookID < MD.BookID)
                    {
                        MD.MaxBookID = MD.BookID;
                    }
                }
                // AnalyzeAuthor leaves CopyToDB false, so it must be set back to true for the
                // batch commit.
                MD.CopyToDB = true;
                MD.CmdType = 1;
                Insert(MD);

                MD.CmdType = 1;
                MD.OB_BookInfo_AuthorInfo = GetDataTable(MD);
                if (MD.OB_BookInfo_AuthorInfo == null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Splits MD.AuthorName into names and inserts one row per non-blank name with SortID 1, 2
        /// and so on. AuthorName, Author_E and CountryID are overwritten along the way and hold the
        /// last name's values afterwards.
        /// </summary>
        private void AnalyzeAuthor()
        {
            bool bEnglish = false;
            bool bFolat = false;    //使用MD.Author_E, 并让Author_E分摊值

            string oldAuthor = MD.AuthorName;
            string old_Author_E = MD.Author_E;
            int oldCountryID = MD.CountryID;

            // A CountryID of 0, or one of the six listed IDs, keeps the country on every name; the
            // listed IDs also copy Author_E to names after the first.
            if (MD.CountryID == 0)
            {
                bEnglish = true;
            }
            else if (MD.CountryID == 1 || MD.CountryID == 16 || MD.CountryID == 27 || MD.CountryID == 85 || MD.CountryID == 35 || MD.CountryID == 60)
            {
                bEnglish = true;
                bFolat = true;
            }

            MD.SortID = 0;
            // MD.AuthorName is saved first because the loop overwrites it with each split name.
            List<string> names = SplitAuthor(oldAuthor);
            foreach (string strAuthor in names)
            {
                if (!String.IsNullOrEmpty(strAuthor.Trim()))
                {
                    MD.SortID += 1;
                    MD.AuthorName = strAuthor;

                    // The first name always receives the original country and English name.
                    if (MD.SortID == 1)
                    {
                        MD.CountryID = oldCountryID;
                        MD.Author_E = old_Author_E;
                    }
                    else
                    {
                        if (bFolat)
                        {
                            MD.Author_E = old_Author_E;
                        }
                        else
                        {
                            MD.Author_E = "";
                        }
                        if (bEnglish)
                        {
                            MD.CountryID = oldCountryID;
                        }
                        else
                        {
                            MD.CountryID = 0;
                        }
                    }

                    MD.CopyToDB = false;
                    MD.CmdType = 1;
                    Insert(MD);
                }
            }
        }

        /// <summary>
        /// 将一个原始的作者字段，分解成多个作者
        /// </summary>
        /// <param name="author"></param>
        /// <returns></returns>
        private List<string> SplitAuthor(string author)
        {
            // Splits a raw author field on commas after normalisation. For example, "Smith, Jr.,
            // Brown" gives "Smith,Jr." and "Brown".
            List<string> names = new List<string>();
            // Full-width commas become ASCII commas and NUL characters are removed before any
            // matching.
            author = author.Replace('，', ',').Replace("\0", "");

            // Runs of commas and of spaces are collapsed and outer commas and spaces trimmed, so
            // ",,A,,B ," becomes "A,B".
            author = StringUtil.ReplaceString_Regex(author, ",+", ",");
            author = StringUtil.ReplaceString_Regex(author, " +", " ");
            author = author.Trim(',').Trim();

            // If any “”, 《》, <> or "" pair encloses a comma, the whole string is kept as one name
            // instead of being split.
            if (!new Regex("“[^”]*,[^“]*”", RegexOptions.Singleline).IsMatch(author) &&//  //格式:“author1,author2”
                !new Regex("《[^》]*,[^《]*》", RegexOptions.Singleline).IsMatch(author) &&//  //格式:《author1,author2》
                !new Regex("<[^>]*,[^<]*>", RegexOptions.Singleline).IsMatch(author) &&//  //格式:<author1,author2>
                !new Regex("\"[^\"]*,[^\"]*\"", RegexOptions.Singleline).IsMatch(author))//  //格式: "author1,author2"
            {
                string[] sArray = author.Split(',');
                for (int i = 0; i < sArray.Length; i++)
                {
                    // Pieces that are empty once spaces and symbols are removed are skipped and
                    // get no SortID.
                    if (!String.IsNullOrEmpty(StringUtil.RemoveAllSymbol(sArray[i].Replace(" ", ""))))
                    {
                        // A following piece containing LTD., JR. or SR. in any case is joined back
                        // to the current piece, and i skips past it.
                        if (i < sArray.Length - 1 && (sArray[i + 1].ToUpper().IndexOf("LTD.") >= 0 || sArray[i + 1].ToUpper().IndexOf("JR.") >= 0 || sArray[i + 1].ToUpper().IndexOf("SR.") >= 0))  //姓名中有逗号，比如 xxx, Jr.
                        {
                            names.Add(sArray[i].Trim() + "," + sArray[i + 1].Trim());
                            i++;
                        }
                        else
                        {
                            names.Add(sArray[i].Trim());
                        }
                    }
                }
            }
            else
            {
                names.Add(author);
            }
            // An empty list means nothing is inserted for this field.
            return names;
        }

        /// <summary>
        /// Reports 0 of 1, runs update command 1 as one step, then reports 1 of 1.
        /// </summary>
        public void InitAuthorInfo(ShowProgressHandler fun)
        {
            fun(1, 0, 1);

            MD.CmdType = 1;
            UpDate(MD);

            fun(1, 1, 1);
        }
    }
}
