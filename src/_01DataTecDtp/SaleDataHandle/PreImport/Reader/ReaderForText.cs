/*
 * Reads a delimited text import file, rebuilds records that a line break split across several
 * physical lines, and hands each record to the base class's insert and error paths. InitCfg builds
 * the column map and the column delimiter, and rebuilds both when the sales room changes. The map
 * comes either from the file's header row, matched against a parameter table, or from a configured
 * column list. Reader stores the file name and makes two passes: the first counts non-blank lines
 * to set RowCount, and the second feeds every line after the header to ReadOneRecord and ends with
 * a final insert call. Lines buffers the physical lines of the record in progress. EncodingType
 * picks the encoding used to open the file for both passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader
{
    //导入文件读取器
    public class ReaderForText : ReaderSkeleton
    {
        private string FileName;   //完整的文件路径名称
        /// <summary>
        /// Column separator. The special value "\",\"" switches GetFieldsValue to quote-aware
        /// splitting.
        /// </summary>
        private string ColDelimiter;

        #region base

        /// <summary>
        /// Rebuilds FieldsOBSet when it is empty or when SalesRoomIDLast differs from the current
        /// sales room; base.InitCfg updates SalesRoomIDLast only after this method has run.
        /// </summary>
        private void initFieldsSet()
        {
            if (this.FieldsOBSet.Count == 0 || this.SalesRoomIDLast !=
                Convert.ToInt32(this.Engine.Logic.Md.SalesRoomID))
            {
                // The previous sales room's map is dropped, so SortID stays the column index.
                this.FieldsOBSet.Clear();

                if (this.HaveTitle)
                {
                    // With a header row, the titles are read through a parser chosen from the file
                    // name, and each title is looked up by FieldSale. A title with no match
                    // becomes FieldOB "Other", so every column keeps its position in the map.
                    CommonLib.StructuredDataFileParser.CORE.IFileReader fileReader =
                        CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.
                        SelectReader(this.Engine.Logic.Md.FileName);
                    if (this.HeaderRowIndexNotSure)
                    {
                        // When the header row position is not fixed, the parser is given a check
                        // it uses to recognise the field-name row.
                        fileReader.CheckFieldValid =
                            new CommonLib.StructuredDataFileParser.CORE.HandlerCheckFieldValid(BLL_GlbFunc.CheckHaveFieldNameRow);
                    }
                    List<string> titles = fileReader.GetFieldList(0);
                    DataTable dt = this.Engine.Paramerter.GetParameter(6);
                    for (int i = 0; i < titles.Count; i++)
                    {
                        // Single quotes are doubled so that a title containing an apostrophe still
                        // forms a valid DataTable.Select string literal.
                        DataRow[] drs = dt.Select("FieldSale='" + titles[i].Replace("'", "''") + "'");
                        if (drs.Length != 0)
                        {
                            // If several rows share a FieldSale, only the first one is used.
                            this.FieldsOBSet.Add(new OBFieldSet() { FieldOB = drs[0]["FieldOB"].ToString(), 
                                FieldSale = drs[0]["FieldSale"].ToString(), SortID = i });
                        }
                        else
                        {
                            this.FieldsOBSet.Add(new OBFieldSet()
                                { FieldOB = "Other", FieldSale = titles[i], SortID = i });
                        }
                    }
                }
                else
                {
                    // Without a header row, the configured rows give the columns in table order,
                    // and the 0-based counter makes SortID match the position produced by the
                    // split.
                    DataTable dt = this.Engine.Paramerter.GetParameter(3);
                    int id = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        this.FieldsOBSet.Add(new OBFieldSet()
                            { FieldOB = dr["FieldOB"].ToString(), FieldSale = dr["FieldSale"].ToString(), SortID = id });
                        id++;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same empty-or-room-changed rule as initFieldsSet and reads the first row only.
        /// The captions for Tab, comma and space map to their characters; any other caption uses
        /// the Compart text as it stands. A null or empty table leaves the previous delimiter in
        /// place.
        /// </summary>
        private void initColDelimiter()
        {
            if (string.IsNullOrEmpty(this.ColDelimiter) || this.SalesRoomIDLast !=
                Convert.ToInt32(this.Engine.Logic.Md.SalesRoomID))
            {
                DataTable dt = this.Engine.Paramerter.GetParameter(2);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        if (this.HaveTitle)
                        {
                            // HeaderLineCount is set only here, so without a title row it stays 0
                            // and ReadText treats every line as data.
                            this.HeaderLineCount = 1;
                        }
                        if (dr["RadioCaption"].ToString() == "Tab键")
                        {
                            this.ColDelimiter = '\t'.ToString();
                        }
                        else if (dr["RadioCaption"].ToString() == "逗号")
                        {
                            this.ColDelimiter = ",";
                        }
                        else if (dr["RadioCaption"].ToString() == "空格")
                        {
                            this.ColDelimiter = " ";
                        }
                        else
                        {
                            this.ColDelimiter = dr["Compart"].ToString();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The order matters: both init methods compare against SalesRoomIDLast before base.InitCfg
        /// overwrites it with the current room. Calling the base first would hide a room change.
        /// </summary>
        protected override void InitCfg()
        {
            this.initFieldsSet();
            this.initColDelimiter();
            base.InitCfg();
        }

        #endregion

        public override bool IsSupportFileType(string exname)
        {
            // Compares the extension text without a dot, ignoring case: "txt" passes, ".txt" does
            // not.
            return (exname.ToUpper() == "TXT");
        }

        public override void Reader(string filename)
        {
            this.FileName = filename;
            this.ReadText();
        }


        /// <summary>
        /// RowIndex counts each line that reaches the callback. With one header line, the first
        /// data line is RowIndex 2 and is reported as progress 1.
        /// </summary>
        void ReadText()
        {
            this.readRowCount();
            // A nonzero code left by the counting pass stops the run before any parsing starts.
            if (this.Engine.Ret.Code > 0) return;

            this.RowIndex = 0;
            this.loopReadLine_Try(delegate(string line)
            {
                this.RowIndex++;
                if (this.RowIndex > this.HeaderLineCount)
                {
                    this.ReadOneRecord(line);
                    // Progress is reported as (data rows, data lines read so far), both counted
                    // without the header.
                    this.Engine.Logic.FileRecordProcessing(this.RowCountForData, this.RowIndex - this.HeaderLineCount);
                }
                return true;
            });

            // Runs even when the loop stopped early, so the final insert call and the last
            // progress report always happen.
            this.InsertOneRecord_Buufer_Complete();
        }

        /// <summary>
        /// Counts non-overlapping CRLF pairs by cutting the string after each match; "a\r\nb\r\nc"
        /// gives 2.
        /// </summary>
        int CountCrLf(string source)
        {
            int result = 0;
            string tmp = source;
            int i = tmp.IndexOf("\r\n");
            while (i > -1)
            {
                result++;
                tmp = tmp.Substring(i + 2, tmp.Length - i - 2);
                i = tmp.IndexOf("\r\n");
            }
            return result;
        }



        #region 导入关联的基类

        public override List<string> GetSalesRoomList(string filename, string fieldname)
        {
            throw new Exception("无效调用！");
        }

        public override Dictionary<string, int> GetSalesRoomCountList(string filename, string fieldname)
        {
            throw new Exception("无效调用！");
        }

        public override List<string> GetTableFields(string fileName)
        {
            throw new Exception("无效调用！");
        }
        #endregion

        #region 读记录

        /// <summary>
        /// With the quoted-comma delimiter, separators are turned into CRLF in stages, strictest
        /// first. Each stage runs only while fewer than FieldsOBSet.Count - 1 breaks exist. Line
        /// has no line breaks left at this point, so CRLF cannot clash with the data.
        /// </summary>
        void GetFieldsValue()
        {
            this.FieldsValue.Clear();
            string mydeli = this.ColDelimiter;
            string myline = this.Line;
            // Example with 3 mapped fields and the line "a","b",3 (each letter in double quotes).
            // The first stage yields 1 break, the second finds no ," pair, and the third turns ",
            // into a break, giving 2 breaks. The split then yields "a", "b" and 3, which lose
            // their quotes below.
            if (mydeli == "\",\"")
            {
                mydeli = "\r\n";
                myline = myline.Replace("\",\"", "\"\r\n\"");
                if (this.CountCrLf(myline) < this.FieldsOBSet.Count - 1)
                {
                    myline = myline.Replace(",\"", "\r\n\"");
                }

                if (this.CountCrLf(myline) < this.FieldsOBSet.Count - 1)
                {
                    myline = myline.Replace("\",", "\"\r\n");
                }

                if (this.CountCrLf(myline) < this.FieldsOBSet.Count - 1)
                {
                    myline = myline.Replace(",", "\r\n");
                }
            }
            string[] items = myline.Split(new string[] { mydeli }, StringSplitOptions.None);
            string field = "";
            foreach (string item in items)
            {
                field = item;
                if (field.Length > 0)
                {
                    // Strips one pair of surrounding quotes and turns each doubled quote inside
                    // into a single quote, CSV style. A field made of one quote character is left
                    // as it is because Length > 1 fails.
                    if (field[0] == '"' && field[field.Length - 1] == '"' && field.Length > 1)
                    {
                        field = field.Substring(1, field.Length - 2);
                        if (field.Contains("\"\""))
                        {
                            field = field.Replace("\"\"", "\"");
                        }
                    }

                    // Cuts the last field at its first carriage return.
                    if (item == items[items.Length - 1] && field.Contains('\r'))
                    {
                        field = field.Substring(0, field.IndexOf('\r'));
                    }

                }


                this.FieldsValue.Add(field);
            }
            // When exactly one value is missing, the Title value is split at its last '?' and the
            // second part is inserted right after it. For example, "Book A?Vol 2" at SortID 1
            // becomes "Book A" at 1 and "Vol 2" at 2, which brings the count up to the map size.
            if (this.FieldsOBSet.Count - 1 == this.FieldsValue.Count)
            {
                OBFieldSet ofs = this.FieldsOBSet.Find(delegate(OBFieldSet item)
                {
                    return "TITLE" == item.FieldOB.ToUpper();
                });

                string title = this.FieldsValue[ofs.SortID];
                int cutAt = title.LastIndexOf('?');
                // cutAt > 0 leaves a title that starts with '?' unsplit.
                if (cutAt > 0)
                {
                    this.FieldsValue[ofs.SortID] = title.Substring(0, cutAt);
                    this.FieldsValue.Insert(ofs.SortID + 1, title.Substring(cutAt + 1, title.Length - cutAt - 1));
                }
            }
        }

        /// <summary>
        /// Writes each of the first end buffered lines to the error table with the same message;
        /// every write also raises FailCount through InsertError.
        /// </summary>
        void RecordError(int end, string errinfo)
        {
            for (int i = 0; i < end; i++)
            {
                this.InsertError(this.Lines[i], errinfo, false);
            }
        }

        //解析每行数据方法 每拼接的每一行要与this.FieldsOBSet.Count对应
        private void ReadOneRecord(string line)
        {
            // Joins all buffered lines with their line breaks removed, so a record split over
            // several physical lines is parsed as one. Too few fields: keep buffering, unless this
            // is the last row. Exact count: insert the record and clear the buffer. Too many: the
            // buffered lines cannot form one record.
            Lines.Add(line);
            try
            {
                this.Line = "";
                foreach (string ltmp in Lines)
                {
                    this.Line += ltmp.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                }
                GetFieldsValue();

                if (this.FieldsValue.Count < this.FieldsOBSet.Count)
                {
                    // RowIndex equals RowCount only on the final non-blank line, because both
                    // passes drop the same blank lines; a short record that is still open at that
                    // point can never be completed.
                    if (RowIndex == RowCount)
                    {
                        // If nothing has been inserted by then, the whole run is flagged with code
                        // 3 and no row errors are written.
                        if (Engine.Logic.SuccCount == 0)
                        {
                            Engine.Ret.SetMessage(3, string.Format(
                                "数据全部解析失败，请检查文件配置！【{0}】", this.FileName));
                        }
                        else if (!string.IsNullOrEmpty(line))
                        {
                            this.RecordError(Lines.Count, "要导入的数据列比设置列少");
                        }
                    }
                }
                else if (this.FieldsValue.Count == this.FieldsOBSet.Count)
                {
                    this.InsertOneRecord(0);
                    if (Lines.Count > 1)
                    {
                        // Each extra physical line merged into an inserted record is added to
                        // UnionCount; a record rebuilt from 3 lines adds 2.
                        this.Engine.Logic.UnionCount += Lines.Count - 1;
                    }
                    Lines.Clear();
                }
                else
                {
                    // On overflow, the earlier lines are logged as too short, and the newest line
                    // is then parsed on its own.
                    if (Lines.Count > 1)
                    {
                        this.RecordError(Lines.Count - 1, "要导入的数据列比设置列少");
                    }
                    //认为CRLF 只出现在了最后几行中，以方便插入错误数据
                    Line = Lines[Lines.Count - 1].Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                    GetFieldsValue();
                    if (this.FieldsValue.Count < this.FieldsOBSet.Count)
                    {
                        this.InsertError(Line, "要导入的数据列比设置列少", false);
                    }
                    else if (this.FieldsValue.Count == this.FieldsOBSet.Count)
                    {
                        this.InsertOneRecord(0);
                    }
                    else if ((this.FieldsValue.Count - this.FieldsOBSet.Count) == 1 &&
                        this.FieldsValue[this.FieldsValue.Count - 1].Trim() == "")
                    {
                        // One extra value that is blank is still accepted: "a,b,c," with 3 mapped
                        // fields splits into 4 values, and the last one is empty.
                        this.InsertOneRecord(0);
                    }
                    else
                    {
                        this.InsertError(Line, "要导入的数据列比设置列多", false);
                    }
                    Lines.Clear();
                }
            }
            catch (Exception ex)
            {
                // Any exception logs every buffered line with the exception message and clears the
                // buffer, so the next line starts a new record.
                this.RecordError(Lines.Count, ex.Message);
                Lines.Clear();
            }
        }

        /// <summary>
        /// First pass: counts lines whose trimmed text is not empty. An exception goes to
        /// SetMessage with code 3, and ReadText checks Ret.Code before it parses.
        /// </summary>
        private void readRowCount()
        {
            try
            {
                int rowcount = 0;
                this.loopReadLine_Try(delegate(string line)
                {
                    if (!string.IsNullOrEmpty(line.Trim()))
                    {
                        rowcount++;
                    }
                    return true;
                });

                // The RowCount setter also adds to the engine's total, so it is not called when
                // the run was terminated mid-count.
                if (!this.Engine.IsTerminated)
                {
                    this.RowCount = rowcount;
                }
            }
            catch (Exception ex)
            {
                this.Engine.Ret.SetMessage(3, "读取文件行数时异常", ex);
            }
        }


        /// <summary>
        /// Callback for each line; returning false stops the read loop.
        /// </summary>
        delegate bool delReadLine(string line);
        //创建IO读取流
        private void loopReadLine(delReadLine del)
        {
            // StreamReader.ReadLine splits on CR, LF or CRLF. The loop stops on a false return, on
            // termination, or when no callback is given.
            using (StreamReader reader = new StreamReader(FileName,
                EncodingType.GetType(this.FileName)))
            {
                string linestr = reader.ReadLine();
                while (linestr != null && !this.Engine.IsTerminated)
                {
                    if (del == null) break;
                    if (!del(linestr)) return;
                    linestr = reader.ReadLine();
                }
            }
        }

        //创建IO读取流
        private void loopReadLine_Try(delReadLine del)
        {
            bool splitDone = false;
            bool passed = false;
            try
            {
                // Tries the whole-file reader first; passed becomes true as soon as any line
                // reaches the callback.
                this.loopReadLine_Split(delegate(string line) { passed = true; return del(line); });
                splitDone = true;
            }
            catch
            {
                // Falls back to the character-by-character reader only when reading the whole file
                // fails, for example on out of memory; an error once lines were passed on is
                // thrown on, so no line is handled twice.
                if (passed) throw;
                // Collects memory from the failed whole-file read before the streaming read
                // starts.
                GC.Collect();
                splitDone = false;
            }

            if (!splitDone)
            {
                this.loopReadLine_Peek(del);
            }
        }

        /// <summary>
        /// Splits only on "\r\n"; files with bare "\n" endings yield one line, and text after the
        /// final CRLF is passed on as the last line.
        /// </summary>
        private void loopReadLine_Peek(delReadLine del)
        {
            using (StreamReader reader = new StreamReader(this.FileName,
                EncodingType.GetType(this.FileName)))
            {
                StringBuilder sline = new StringBuilder("");
                // Reads one character at a time and checks whether the builder ends in CRLF. Blank
                // and tab-only lines are dropped just as in loopReadLine_Split, so both readers
                // pass the same lines.
                while (reader.Peek() >= 0)
                {
                    char ch = (char)reader.Read();
                    sline.Append(ch.ToString());
                    if (sline.ToString().EndsWith("\r\n"))
                    {
                        string str = sline.ToString();
                        str = str.Substring(0, str.Length - 2);
                        sline = new StringBuilder("");
                        if (!string.IsNullOrEmpty(str.Trim().Replace("\t", "")))
                        {
                            if (this.Engine.IsTerminated || del == null || (!del(str)))
                            {
                                break;
                            }
                        }
                    }
                }
                // After a break the builder has just been reset, so an early stop passes no
                // leftover text.
                string rest = sline.ToString();
                if (!string.IsNullOrEmpty(rest.Trim().Replace("\t", "")) && !this.Engine.IsTerminated && del != null)
                    del(rest);
                System.GC.Collect();
            }
        }

        private void loopReadLine_Split(delReadLine del)
        {
            using (StreamReader reader = new StreamReader(this.FileName,
                EncodingType.GetType(this.FileName)))
            {
                // Loads the whole file and splits it on CRLF only. A file that ends in CRLF yields
                // an empty last row, which the blank check drops.
                string whole = reader.ReadToEnd();
                string[] myRows = Regex.Split(whole, "\r\n", RegexOptions.IgnoreCase);
                foreach (string row in myRows)
                {
                    if (!string.IsNullOrEmpty(row.Trim().Replace("\t", "")))
                    {
                        if (this.Engine.IsTerminated || del == null || (!del(row)))
                        {
                            break;
                        }
                    }
                }
                System.GC.Collect();
            }
        }
        /// <summary>
        /// Physical lines of the record being built. Cleared whenever a record is inserted or
        /// logged; kept across calls while the record is still short.
        /// </summary>
        private List<string> Lines = new List<string>();



        #endregion
    }

    //识别文本编码格式的类
    public class EncodingType
    {
        /// <summary> 
        /// 给定文件的路径，读取文件的二进制数据，判断文件的编码类型 
        /// </summary> 
        /// <param name="FILE_NAME">文件路径</param> 
        /// <returns>文件的编码类型</returns> 
        public static System.Text.Encoding GetType(string FILE_NAME)
        {
            // Opens the file read-only just to inspect its bytes; the StreamReaders reopen it
            // afterwards.
            using (FileStream fs = new FileStream(FILE_NAME, FileMode.Open, FileAccess.Read))
                return GetType(fs);

        }


        /// <summary> 
        /// 通过给定的文件流，判断文件的编码类型 
        /// </summary> 
        /// <param name="fs">文件流</param> 
        /// <returns>文件的编码类型</returns> 
        public static System.Text.Encoding GetType(System.IO.FileStream fs)
        {
            // Falls back to GBK, the ANSI code page of the Chinese Windows the files come from, when
            // no UTF-8 or UTF-16 signature is found.
            Encoding reVal = System.Text.Encoding.GetEncoding(936);

            // The whole file is read into memory. Only raw bytes are read, so the encoding passed
            // to the BinaryReader has no effect.
            BinaryReader r = new BinaryReader(fs, System.Text.Encoding.Default);
            int i;
            int.TryParse(fs.Length.ToString(), out i);
            // Pure ASCII and an empty file both pass IsUTF8Bytes, so they are read as UTF-8. A
            // lead byte of FF or FE gives a bit count of 8 or 7, which is above 6, so files with a
            // UTF-16 mark fail the UTF-8 scan and reach the mark checks below.
            byte[] bytes = r.ReadBytes(i);
            // The byte order marks are looked for only where the file is long enough to hold them.
            if (IsUTF8Bytes(bytes) || (bytes.Length > 2 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF))
            {
                reVal = Encoding.UTF8;
            }
            else if (bytes.Length > 1 && bytes[0] == 0xFE && bytes[1] == 0xFF)
            {
                reVal = Encoding.BigEndianUnicode;
            }
            else if (bytes.Length > 1 && bytes[0] == 0xFF && bytes[1] == 0xFE)
            {
                reVal = Encoding.Unicode;
            }
            r.Close();
            return reVal;

        }

        /// <summary> 
        /// 判断是否是不带 BOM 的 UTF8 格式 
        /// </summary> 
        /// <param name="data"></param> 
        /// <returns></returns> 
        private static bool IsUTF8Bytes(byte[] data)
        {
            int charByteCounter = 1;　 //计算当前正分析的字符应还有的字节数 
            byte curByte; //当前分析的字节. 
            // The count of leading 1 bits in a lead byte gives the sequence length. For 0xE4
            // (1110xxxx) the shifts stop at a count of 3, so the next two bytes must match
            // 10xxxxxx. Bytes below 0x80 stand alone.
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        while (((curByte <<= 1) & 0x80) != 0) //!!! (curByte <<= 1) & 0x80 执行后curByte左移了一位
                        {
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X　 
                        if (charByteCounter == 1 || charByteCounter > 6) { return false; }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1 
                    if ((curByte & 0xC0) != 0x80) { return false; }
                    charByteCounter--;
                }
            }
            // A sequence cut off at the end of the data throws instead of returning false, and the
            // exception reaches GetType's caller.
            if (charByteCounter > 1) { throw new Exception("非预期的byte格式"); }
            return true;
        }

    }
}
