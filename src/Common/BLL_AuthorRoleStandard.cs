/*
 * Splits and formats book author strings into roles such as writer, translator or editor, either
 * locally or through a web API. The local path loads seven keyword tables once into a shared
 * parser, which later calls reuse. The API path posts JSON to a configured URL. Both paths fall
 * back to default values. ContainRoleKeyWord holds the flag from the most recent parse call, so
 * read it right after that call.
 */
using OBModel.Common;
using CommonLib.BookAuthorRoleParser;
using OBSystem2014.Core.Entity;
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;

using CommonLib;

namespace PELTEZO.Common
{
    public class BLL_AuthorRoleStandard : BLL_OB<MD_AuthorRoleStandard, OBDAL.Common.DAL_AuthorRoleStandard>
    {
        /// <summary>
        /// Built lazily by InitConfig and kept for the life of this object, so the database tables
        /// are read at most once per instance.
        /// </summary>
        private BookAuthorRoleParser parser;

        /// <summary>
        /// Overwritten by each ParseAllRoleValue or ParseAllRoleValue_Api call, so it only
        /// describes the last parse.
        /// </summary>
        public bool ContainRoleKeyWord { get; private set; } //书名是否包含责任者可能出现在的后面的关键字，典如 ： 编著、译、

        private void InitConfig()
        {
            // A non-null parser means the tables were already loaded; skipping here avoids a
            // second database round trip.
            if (parser != null) //等于空 才初始化
                return;
            //初始化责任角色标准表数据
            MD.CmdType = DataSetCmdType.DataSetToEntity;
            // The tables are read by position, 0 to 6, in the order listed below, so the stored
            // query must return them in exactly that order.
            DataSet roleTables = GetDataSet(MD);
            parser = new BookAuthorRoleParser();
            //1责任角色标准 2责任角色标准准备词关键字 3人名副词 4中国的国名 5古代朝代 6转换关键词 7书名中应该忽略责任者关键词
            foreach (DataRow dr in roleTables.Tables[0].Rows)
            {
                // AuthorRoleID is cast straight to the AuthorRole enum, so the column must hold
                // values that match the enum.
                parser.AddRoleMap1((AuthorRole)dr["AuthorRoleID"], dr["KeywordName"].ToString().Trim());
            }

            foreach (DataRow dr in roleTables.Tables[1].Rows)
            {
                parser.AddRoleMap2((AuthorRole)dr["AuthorRoleID"], dr["KeywordName"].ToString().Trim());
            }
            foreach (DataRow dr in roleTables.Tables[2].Rows)
            {
                parser.AddAuthorKeyword(dr["KeywordName"].ToString().Trim());
            }
            foreach (DataRow dr in roleTables.Tables[3].Rows)
            {
                // Unlike the keyword tables above, country, dynasty and replacement values are
                // passed untrimmed.
                parser.AddCountryItem(dr["CountryName"].ToString(), dr["ChangeToText"].ToString());
            }
            foreach (DataRow dr in roleTables.Tables[4].Rows)
            {
                parser.AddDynastyItem(dr["Dynasty"].ToString(), dr["ChangeToText"].ToString());
            }
            foreach (DataRow dr in roleTables.Tables[5].Rows)
            {
                parser.AddToReplaceString(dr["ToReplace"].ToString(), dr["Replacement"].ToString());
            }

            //书名中应该忽略责任者关键词
            foreach (DataRow dr in roleTables.Tables[6].Rows)
            {
                parser.AddBookTitleRoleMap(Convert.ToInt32(dr["RoleID"]), dr["ContainKeyword"].ToString(), dr["ExcludeKeyword"].ToString());
            }
        }

        public Dictionary<AuthorRole, string> ParseAllRoleValue(string OriAuthor)
        {
            // An empty title means no title-based exclusion keywords can match.
            return ParseAllRoleValue(OriAuthor, "");
        }

        public Dictionary<AuthorRole, string> ParseAllRoleValue(string OriAuthor, string Title)
        {
            InitConfig();
            // The title is set on the shared parser before parsing, so the parse uses this call's
            // title rather than the one left from a previous call.
            parser.BookTitle = Title;
            var result = parser.ParseAllRoleValue(OriAuthor);
            // Copied after parsing because the parser sets its own flag during ParseAllRoleValue.
            ContainRoleKeyWord = parser.ContainRoleKeyWord;
            return result;
        }

        public string FormatAuthorInfo(string src)
        {
            InitConfig();
            return parser.FormatAuthorInfo(src);
        }

        public void UpdateAuthorRoleFlag(int bookid, int AuthorRoleFlag)
        {
            // Reuses the shared MD entity; setting CmdType to UpDate makes UpDate run the update
            // command instead of the dataset load used by InitConfig.
            MD.BookID = bookid.ToString();
            MD.AuthorRoleFlag = AuthorRoleFlag;
            MD.CmdType = DataSetCmdType.UpDate;
            UpDate(MD);
        }

        /// <summary>
        /// 调用webapi 解析责任者
        /// </summary>
        /// <param name="OriAuthor"></param>
        /// <param name="Title"></param>
        /// <returns></returns>
        public Dictionary<AuthorRole, string> ParseAllRoleValue_Api(string OriAuthor, string Title)
        {
            // Reset first so that a blank input or a failed request does not report the previous
            // call's flag.
            ContainRoleKeyWord = false;
            var result = new Dictionary<AuthorRole, string>();
            // Every role key is pre-filled, with the raw input kept under unkown, so callers can
            // index any role even when the request fails.
            result.Add(AuthorRole.unkown, OriAuthor);
            result.Add(AuthorRole.Writer, "");
            result.Add(AuthorRole.BookEditor, "");
            result.Add(AuthorRole.ChiefEditor, "");
            result.Add(AuthorRole.Checker, "");
            result.Add(AuthorRole.Photographer, "");
            result.Add(AuthorRole.Tidier, "");
            result.Add(AuthorRole.Dictate, "");
            result.Add(AuthorRole.Rewriter, "");
            result.Add(AuthorRole.Translator, "");
            result.Add(AuthorRole.Illustrator, "");
            result.Add(AuthorRole.OtherAuthor, "");
            // Blank input returns the defaults without any HTTP call.
            if (string.IsNullOrEmpty(OriAuthor.Trim()))
                return result;
            dynamic request = new ExpandoObject();
            request.OriAuthor = OriAuthor;
            request.Title = Title;
            dynamic jo = null;
            try
            {
                // The base URL comes from the AuthorApiUrl setting, with a built-in default. The
                // body is a JSON object with OriAuthor and Title fields, and the reply is read as
                // a dynamic object.
                jo = JsonUtil.JsonToDynamic((string)new HttpHelper().HttpPost(GlbFuncIntf.ReadCfgAsString("AuthorApiUrl", "http://192.168.0.123:8087") + "/Author/TryParseAuthor/TryParse", JsonUtil.DynamicToJson(request)));
                ContainRoleKeyWord = jo.ContainRoleKeyWord;
                // If a field is missing or of the wrong type, the exception stops the assignments
                // partway, so earlier keys hold API values and later keys keep their defaults.
                result[AuthorRole.unkown] = jo.OriAuthor;
                result[AuthorRole.Writer] = jo.Writer;
                result[AuthorRole.BookEditor] = jo.BookEditor;
                result[AuthorRole.ChiefEditor] = jo.ChiefEditor;
                result[AuthorRole.Checker] = jo.Checker;
                result[AuthorRole.Photographer] = jo.Photographer;
                result[AuthorRole.Tidier] = jo.Tidier;
                result[AuthorRole.Dictate] = jo.Dictate;
                result[AuthorRole.Rewriter] = jo.Rewriter;
                result[AuthorRole.Translator] = jo.Translator;
                result[AuthorRole.Illustrator] = jo.Illustrator;
                result[AuthorRole.OtherAuthor] = jo.OtherAuthor;
            }
            catch (Exception ex)
            {
                // Failures are only traced, and the caller still gets the dictionary built so far.
                Trace.WriteLine("ParseAllRoleValue ERROR:" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 调用webapi 格式化责任者
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public string FormatAuthorInfo_Api(string src)
        {
            if (string.IsNullOrEmpty(src.Trim()))
                return src;
            try
            {
                // The string is sent as a JSON string literal, and the reply is decoded back to a
                // string. On any exception, src keeps its original value and is returned
                // unchanged.
                src = JsonUtil.JsonToObject<string>(new HttpHelper().HttpPost(GlbFuncIntf.ReadCfgAsString("AuthorApiUrl", "http://192.168.0.123:8087") + "/Author/TryParseAuthor/Format", JsonUtil.ObjectToJson(src)));
            }
            catch (Exception ex)
            {
                Trace.WriteLine("FormatAuthorInfo ERROR:" + ex.Message);
            }
            return src;
        }

        /// <summary>
        /// 检查是否存在异常责任角色 图书录入时的责任者检查
        /// </summary>
        /// <param name="witer"></param>
        /// <param name="bookeditor"></param>
        /// <param name="translator"></param>
        /// <param name="illustrator"></param>
        /// <param name="photographer"></param>
        /// <param name="chiefEditor"></param>
        /// <param name="checker"></param>
        /// <param name="dictate"></param>
        /// <param name="tidier"></param>
        /// <param name="rewriter"></param>
        /// <param name="otherauthor"></param>
        /// <returns></returns>
        public static bool CheckBookAuthorRoleConflict(string witer, string bookeditor, string translator, string illustrator, string photographer, string chiefEditor, string checker, string dictate, string tidier, string rewriter, string otherauthor)
        {
            // The per-name role lists from the out parameter are discarded, and only the boolean
            // conflict result is passed on.
            Dictionary<string, List<AuthorRole>> results;
            // The eleven named roles are mapped into a dictionary keyed by AuthorRole. The unkown
            // role is not included in this check.
            return BookAuthorRoleFill.CheckBookAuthorRoleConflict(new Dictionary<AuthorRole, string>
            {
                {AuthorRole.Writer,witer},
                {AuthorRole.BookEditor,bookeditor},
                {AuthorRole.Translator,translator},
                {AuthorRole.Illustrator,illustrator},
                {AuthorRole.Photographer,photographer},
                {AuthorRole.ChiefEditor,chiefEditor},
                {AuthorRole.Checker,checker},
                {AuthorRole.Dictate,dictate},
                {AuthorRole.Tidier,tidier},
                {AuthorRole.Rewriter,rewriter},
                {AuthorRole.OtherAuthor,otherauthor}
            }, out results);
        }
    }
}
