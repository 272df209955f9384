/*
 * Business-layer calls for records that failed to send: it reads FTP account tables and
 * failed-send rows from DAL_BookSendFailed, and marks or resends entries there. Failed-send rows
 * go through CheckTableErrorCode before they are returned. That step runs each configured column
 * through the native ReplaceInValidChar routine and turns every character it flags into a visible
 * marker. Resend picks its DAL call by SendFaildType, and SetReSend hands its arguments straight
 * to the DAL.
 */
using OBModel.BookQry;
using OBModel.Enum;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace PELTEZO.BookQry
{
    public class BLL_BookSendFailed : PELTEZO.BLL_OB<MD_BookSendFailedQry, OBDAL.BookQry.DAL_BookSendFailed>
    {
        #region 必要的类方法调用
        /// <summary>
        /// 判断字符串是否含有html文档中禁止使用的未定义字符
        /// </summary>
        /// <param name="Source">源串</param>
        /// <param name="EnterLineValid">是否执行回车与换行的校验</param>
        /// <returns>0-不含有不含有html文档中禁止使用的未定义字符 1-含有</returns>
        [System.Runtime.InteropServices.DllImport("TrimInValidChar.dll", EntryPoint = "IsContainInValidChar", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        extern static private int IsContainInValidChar(string Source, bool EnterLineValid);
        /// <summary>
        /// 去除字符串中的html文档中禁止使用的未定义字符
        /// </summary>
        /// <param name="Source">源串</param>
        /// <param name="EnterLineValid">是否执行回车与换行的校验</param>
        /// <param name="TargetChar">替换字符</param>
        [System.Runtime.InteropServices.DllImport("TrimInValidChar.dll", EntryPoint = "ReplaceInValidChar", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        extern static private int ReplaceInValidChar(StringBuilder Source, bool EnterLineValid, char TargetChar);
        #endregion
        /// <summary>
        /// 查询出FTP账号表 通过DataTable实体判断账号项是否正在开启使用
        /// </summary>
        /// <param name="isAllFields">是否查询表中所有列的值</param>
        /// <param name="isUsed">是否判断是否正在开启</param>
        /// <returns>获取表中的所有信息</returns>
        public DataTable GetFtpAccountTable(bool isAllFields, bool isUsed)
        {
            // isAllFields picks the DAL query: true returns the full FTP account table, false the
            // form meant for list items; isUsed is passed to either one unchanged.
            if (isAllFields)
                return OBDAL.BookQry.DAL_BookSendFailed.GetFtpAccountTable(isUsed);
            return OBDAL.BookQry.DAL_BookSendFailed.GetFtpAccountTableForListItem(isUsed);
        }
        /// <summary>
        /// 声明一个MD_BookSendFailedQry属性
        /// </summary>
        public MD_BookSendFailedQry BookSendFailedQry
        {
            get { return _booksendfailedqry; }
            set { _booksendfailedqry = value; }

        }

        /// <summary>
        /// 实例化model对象
        /// </summary>
        private MD_BookSendFailedQry _booksendfailedqry = new MD_BookSendFailedQry();

        /// <summary>
        /// 查询发送失败的数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetSendFaildTable(MD_BookSendFailedQry qry)
        {
            // The DAL table is rewritten in place before return, so the returned cells already
            // carry the marker text for flagged characters.
            DataTable _table = OBDAL.BookQry.DAL_BookSendFailed.GetSendFaildTable(qry);
            CheckTableErrorCode(ref _table);
            return _table;
        }
        /// <summary>
        /// 检查不符合校验的字段信息
        /// </summary>
        /// <param name="table">待检查的表</param>
        public void CheckTableErrorCode(ref DataTable table)
        {
            // A null or row-less table returns at once; otherwise rows are changed in place and
            // the ref parameter itself is never reassigned.
            if (table == null || table.Rows.Count == 0) return;
            // Each check-field entry is a string of the form mode!column, for example
            // "1!ColumnName"; the enumerator is fetched once and rewound for every column.
            IEnumerator Enumerator = OBDAL.BookQry.DAL_BookSendFailed.GetCheckFields().GetEnumerator();
            foreach (DataRow row in table.Rows)
            {
                foreach (DataColumn column in row.Table.Columns)
                {
                    // Reset is needed because one enumerator serves every column of every row;
                    // without it the entries would be used up after the first column, and later
                    // columns would never match.
                    Enumerator.Reset();
                    while (Enumerator.MoveNext())
                    {
                        // An entry without '!' makes modeAndColumn[1] throw.
                        string[] modeAndColumn = Enumerator.Current.ToString().Split('!');
                        // Only a column whose name equals the part after '!' is processed; a
                        // column listed in two entries is processed once per entry.
                        if (column.ColumnName.Equals(modeAndColumn[1]))
                        {
                            // Sized to hold the text in one chunk: Mono copies the native result back
                            // wrongly into a StringBuilder of several chunks.
                            StringBuilder cellText = new StringBuilder(row[column].ToString().Length);
                            cellText.Append(row[column]);
                            // Mode "1" replaces flagged characters without the carriage-return and
                            // line-feed check, and mode "2" replaces them with it; any other mode
                            // skips the native call. Flagged characters become the character with
                            // code 1.
                            if (modeAndColumn[0].Equals("1"))
                                ReplaceInValidChar(cellText, false, Convert.ToChar(1));
                            else if (modeAndColumn[0].Equals("2"))
                                ReplaceInValidChar(cellText, true, Convert.ToChar(1));
                            // Each code-1 character then becomes "<<<---->>>", including one that
                            // was already in the cell; for example "ab" plus one flagged character
                            // in mode 1 is written back as "ab<<<---->>>".
                            row[column] = cellText.ToString().Replace(Convert.ToChar(1).ToString(), "<<<---->>>");
                            cellText = null;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置重发状态
        /// </summary>
        /// <param name="resendtype">重发状态的标志</param>
        /// <param name="ids">入库流水号的集合</param>
        /// <param name="tablename">入库流水号所属的表</param>
        /// <returns>重发是否成功</returns>
        public bool SetReSend(OBModel.Enum.ReSendType resendtype, List<int> ids, string tablename)
        {
            // ids are the flow numbers of rows in tablename; the DAL's result is returned as the
            // success flag.
            return OBDAL.BookQry.DAL_BookSendFailed.SetReSend(resendtype, ids, tablename);
        }
        /// <summary>
        /// 重新发送图书信息至入库系统
        /// </summary>
        /// <param name="BookId">图书在入库系统中的流水号(SEQID_BOOK)</param>
        /// <param name="type">发送类型</param>
        /// <returns>重发入库信息成功的状态 true为重发入库信息成功 false表示重发入库信息发生异常</returns>
        public bool Resend(int BookId,SendFaildType type)
        {
            // Book and Cover each map to their own DAL resend; any other SendFaildType returns
            // false without a DAL call.
            if (type == OBModel.Enum.SendFaildType.Book)                                       //type==SendFaildType.Book时表明要重新传输图书的详细信息
                return OBDAL.BookQry.DAL_BookSendFailed.ResendBookInfo(BookId);         //详细信息的重新发送
            if(type==SendFaildType.Cover)                                                      //type==SendFaildType.Cover时表明要重新传输图书封面的图片信息
               return OBDAL.BookQry.DAL_BookSendFailed.ResendBookCoverInfo(BookId);     //图片信息的重新发送
            return false;
        }
    }
}
