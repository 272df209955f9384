/*
 * Sorts one author name's books into distinct persons using an external analysis service. Analyse
 * turns the table rows into BookAuthor records, drops repeated bookId_authorId keys, posts them as
 * JSON and hands the sent keys and the reply to CheckResult. CheckResult groups the reply by
 * distinctCode into AnalyseResult. It lists sent keys that are absent in Missing and keys returned
 * under two codes in Conflicting. All three results are replaced at each Analyse call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using OBDAL._02DataStandard.AuthorDataHandle.SameAuthorName;
using CommonLib;

namespace PELTEZO._02DataStandard.AuthorDataHandle.SameAuthorName
{
    public class BLL_SameAuthorAnalyse
    {
        public Dictionary<string, List<BookAuthorResult>> AnalyseResult { get; set; }
        public List<string> Missing { get; set; }
        public List<string> Conflicting { get; set; }

        /// <summary>
        /// Returns true only if the call succeeds and nothing is missing or conflicting. Otherwise
        /// errMsg reports the counts while AnalyseResult is still filled.
        /// </summary>
        public bool Analyse(string authorName, DataTable authorBooks, out string errMsg)
        {
            errMsg = "";
            AnalyseResult = new Dictionary<string, List<BookAuthorResult>>();
            Missing = new List<string>();
            Conflicting = new List<string>();
            ToAnalyseAuthor author = new ToAnalyseAuthor();
            author.author = authorName;
            author.books = new List<BookAuthor>();
            List<string> Keys = new List<string>();
            foreach (DataRow row in authorBooks.Rows)
            {
                BookAuthor book = new BookAuthor();
                // These Convert calls run outside the try, so an unconvertible value throws to the
                // caller.
                book.authorId = Convert.ToInt32(row["AuthorID"]);
                book.authorIntroduction = getString(row["AuthorIntroduction"]);
                book.authorOtherInfo = getString(row["AuthorOtherInfo"]);
                book.bookEditor = getString(row["BookEditor"]);
                book.bookId = Convert.ToInt32(row["BookID"]);
                book.chiefEditor = getString(row["ChiefEditor"]);
                book.isbn = getString(row["ISBN"]);
                book.kind = getString(row["Kind"]);
                book.kindName = getString(row["KindName"]);
                book.oriAuthor = getString(row["OriAuthor"]);
                book.price = Convert.ToDouble(row["Price"]);
                book.publishName = getString(row["PublishName"]);
                book.role = getString(row["RoleName"]);
                book.seriesTitle = getString(row["SeriesTitle"]);
                book.title = getString(row["Title"]);
                book.writer = getString(row["Writer"]);
                // Only the first row per key is sent, e.g. book 12 with author 5 gives '12_5'.
                if (!Keys.Contains(book.key))
                {
                    Keys.Add(book.key);
                    author.books.Add(book);
                }
            }
            string postData = JsonUtil.ObjectToJson(author);
            string responseText = "";
            ApiAnalyseResult Result = new ApiAnalyseResult();
            try
            {
                // The address comes from the SameAuthorAnalyseUrl setting, falling back to the
                // built-in value.
                responseText = new HttpHelper().HttpPost(GlbFuncIntf.ReadCfgAsString("SameAuthorAnalyseUrl", "http://203.0.113.10:1036/author/analyse"), postData);
                Result = JsonUtil.JsonToObject<ApiAnalyseResult>(responseText);
                if (Result.code == 0)
                {
                    errMsg = "error:" + Result.message;
                    return false;
                }
            }
            catch
            {
                // A thrown call or unreadable reply returns the raw response text, which is empty
                // if the post itself threw.
                errMsg = "error:" + responseText;
                return false;
            }
            CheckResult(Keys, Result.data);
            if (Missing.Count > 0)
            {
                errMsg += string.Format("分析结果缺失数[{0}];", Missing.Count);
            }
            if (Conflicting.Count > 0)
            {
                errMsg += string.Format("分析结果冲突数[{0}];", Conflicting.Count);
            }
            
            return string.IsNullOrEmpty(errMsg);
        }

        /// <summary>
        /// The first item per key keeps its grouping. A later item with the same key but a
        /// different distinctCode adds the key once to Conflicting; for example, '12_5' under A
        /// then B stays in A and is flagged.
        /// </summary>
        private void CheckResult(List<string> book_author, List<BookAuthorResult> result)
        {
            Dictionary<string, BookAuthorResult> dic_book_author = new Dictionary<string, BookAuthorResult>();
            foreach (var b_a in result)
            {
                if (dic_book_author.ContainsKey(b_a.key))
                {
                    if (dic_book_author[b_a.key].distinctCode != b_a.distinctCode && !Conflicting.Contains(b_a.key))
                    {
                        Conflicting.Add(b_a.key);
                    }
                }
                else
                {
                    dic_book_author.Add(b_a.key, b_a);
                }
            }

            foreach (string key in book_author)
            {
                if (!dic_book_author.ContainsKey(key) && !Missing.Contains(key))
                {
                    Missing.Add(key);
                }
            }

            // Reply items for keys never sent are grouped too.
            foreach (KeyValuePair<string, BookAuthorResult> pair in dic_book_author)
            {
                if (!AnalyseResult.ContainsKey(pair.Value.distinctCode))
                {
                    AnalyseResult.Add(pair.Value.distinctCode, new List<BookAuthorResult>());
                }
                AnalyseResult[pair.Value.distinctCode].Add(pair.Value);
            }
            dic_book_author.Clear();
        }

        public void InsertTheSameNameAuthorInfo()
        {

        }
            

        /// <summary>
        /// Turns null and DBNull into an empty string.
        /// </summary>
        private string getString(object obj)
        {
            if (obj == null || obj == DBNull.Value)
            {
                return "";
            }
            return obj.ToString();
        }
    }

    public class ApiAnalyseResult
    {
        public int code { get; set; }
        public string message { get; set; }
        public List<BookAuthorResult> data { get; set; }
    }

    /// <summary>
    /// Its key uses the same bookId_authorId format as BookAuthor so CheckResult can match the two.
    /// </summary>
    public class BookAuthorResult
    {
        public string distinctCode { get; set; }
        public int bookId { get; set; }
        public int authorId { get; set; }
        public string similarBooks { get; set; }
        public string key
        {
            get { return bookId.ToString() + "_" + authorId.ToString(); }
        }
    }
    public class ToAnalyseAuthor
    {
        public string author { get; set; }
        public List<BookAuthor> books { get; set; }
    }
    public class BookAuthor
    {
        public int bookId { get; set; }
        public string isbn { get; set; }
        public string seriesTitle { get; set; }
        public string title { get; set; }
        public int authorId { get; set; }
        public string authorOtherInfo { get; set; }
        public string authorIntroduction { get; set; }
        public string role { get; set; }
        public string publishName { get; set; }
        public string kind { get; set; }
        public string kindName { get; set; }
        public string oriAuthor { get; set; }
        public double price { get; set; }
        public string chiefEditor { get; set; }
        public string bookEditor { get; set; }
        public string writer { get; set; }
        public string key
        {
            get { return bookId.ToString() + "_" + authorId.ToString(); }
        }
    }

}
