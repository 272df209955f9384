using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OBModel.BookQry;
using OBModel.Enum;

namespace OBDAL.BookQry
{
    /// <summary>
    /// Books and covers sent to the warehousing system (入库系统): OB_SendBookInfo and OB_SendBookCover, one row
    /// a book (SEQID_BOOK), SendState 0 waiting, 1 sent, 2 failed; and the FTP accounts of the sends.
    /// </summary>
    public class DAL_BookSendFailed : DAL_OB<MD_BookSendFailedQry>
    {
        private static readonly string[] SendTables = { "OB_SendBookInfo", "OB_SendBookCover" };

        public static DataTable GetFtpAccountTable(bool isUsed)
        {
            return DAL_GlbVar.GetDataTable("SELECT ID, FtpUrl, FtpUser, FtpPwd, IsUsed FROM OB_SendFtpAccount" + (isUsed ? " WHERE IsUsed = 1" : "") + " ORDER BY ID", null);
        }

        public static DataTable GetFtpAccountTableForListItem(bool isUsed)
        {
            return DAL_GlbVar.GetDataTable("SELECT ID, FtpUser FROM OB_SendFtpAccount" + (isUsed ? " WHERE IsUsed = 1" : "") + " ORDER BY ID", null);
        }

        /// <summary>The failed sends, books and covers, each with the table it is in and its SendFaildType.</summary>
        public static DataTable GetSendFaildTable(MD_BookSendFailedQry qry)
        {
            return DAL_GlbVar.GetDataTable(@"SELECT * FROM (
                SELECT 'OB_SendBookInfo' AS TableName, 0 AS SendType, SEQID_BOOK, BookID, ISBN, BookName, Author, Publisher, Summary, ErrorMsg, ReSendFlag, SendTime
                FROM OB_SendBookInfo WHERE SendState = 2
                UNION ALL
                SELECT 'OB_SendBookCover', 1, c.SEQID_BOOK, c.BookID, b.ISBN, b.BookName, b.Author, b.Publisher, b.Summary, c.ErrorMsg, c.ReSendFlag, c.SendTime
                FROM OB_SendBookCover c LEFT JOIN OB_SendBookInfo b ON b.SEQID_BOOK = c.SEQID_BOOK WHERE c.SendState = 2)
                WHERE 1=1 " + qry.sqlCondition, qry);
        }

        /// <summary>The text columns checked for invalid characters: "2!" also rejects CR/LF, "1!" lets them be.</summary>
        public static IEnumerable GetCheckFields()
        {
            return new List<string> { "2!ISBN", "2!BookName", "2!Author", "2!Publisher", "1!Summary" };
        }

        public static bool SetReSend(ReSendType resendtype, List<int> ids, string tablename)
        {
            if (!SendTables.Contains(tablename))
                return false;
            return DAL_GlbVar.ExecuteNonQuery("UPDATE " + tablename + " SET ReSendFlag = @flag WHERE SEQID_BOOK IN (" + string.Join(",", ids) + ")",
                new { flag = (int)resendtype }) > 0;
        }

        public static bool ResendBookInfo(int seqid)
        {
            return Resend("OB_SendBookInfo", seqid);
        }

        public static bool ResendBookCoverInfo(int seqid)
        {
            return Resend("OB_SendBookCover", seqid);
        }

        /// <summary>Puts the failed row back to be sent; false where there is none or the update fails.</summary>
        private static bool Resend(string table, int seqid)
        {
            try
            {
                return DAL_GlbVar.ExecuteNonQuery("UPDATE " + table + " SET SendState = 0, ErrorMsg = NULL, ReSendFlag = 0, SendTime = NULL WHERE SEQID_BOOK = @seqid AND SendState = 2", new { seqid }) == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
