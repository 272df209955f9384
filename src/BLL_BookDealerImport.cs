/*
 * Loads book-dealer rows from the first sheet of an Excel workbook into a temporary table, then
 * lets the caller run the follow-up import. The header row is mapped from field name to column
 * index, and each later row is read by name into the shared model MD and inserted. Rows without a
 * usable ISBN or price are skipped. Rows with a blank dealer ID are stored with ID 0 and counted,
 * and callers can read that count through IntDealerIDEquals0.
 */
using System;
using System.Collections.Generic;
using OBModel; using OBDAL;
using Net.SourceForge.Koogra.Excel;
using CommonLib;


namespace PELTEZO
{
    public class BLL_BookDealerImport : BLL_OB<MD_BookDealerImport, DAL_BookDealerImport>
    {
        DAL_BookDealerImport Dal = new DAL_BookDealerImport();

        /// <summary>
        /// Reset to 0 at the start of each Excel import and raised once for each inserted row whose
        /// 书商ID is blank or 0.
        /// </summary>
        int intDealerIDEquals0 = 0;
        public int IntDealerIDEquals0
        {
            get { return intDealerIDEquals0; }
        }


        public void ImportExcelData(string filename, HandlerBookDealerImportProgress handlerProgress)
        {
            try
            {
                // The temp table is created before any row is read, so every Insert below writes
                // into it.
                Dal.CreateTempTable();
                intDealerIDEquals0 = 0;
                Dictionary<string, uint> dictFields = new Dictionary<string, uint>();
                Workbook wk = new Workbook(filename);
                Worksheet ws = wk.Sheets[0];
                // Progress is reported before each row as (row, MaxRow). The loop stops at the
                // first null row, even if MaxRow is higher.
                for (uint row = 0; row <= ws.Rows.MaxRow; row++)
                {
                    handlerProgress((int)row, (int)ws.Rows.MaxRow);
                    if (ws.Rows[row] == null) break;
                    if (row == 0)
                    {
                        for (uint col = 0; col <= ws.Rows[row].Cells.MaxCol; col++)
                        {
                            string fieldName = ExcelWrapper.GetWorksheetRowCellString(ws, row, col);
                            // If two header cells have the same text, the first column keeps the
                            // name. A missing ISBN, 定价, 书名 or 书商ID header makes the dictionary
                            // lookups below throw KeyNotFoundException.
                            if (!dictFields.ContainsKey(fieldName)) dictFields.Add(fieldName, col);
                        }
                    }
                    else
                    {
                        MD.ISBN = ExcelWrapper.GetWorksheetRowCellString(ws, row, dictFields["ISBN"]);
                        MD.ISBN12 = ISBN2ISBN12(MD.ISBN);
                        if (MD.ISBN12 == "" || ExcelWrapper.GetWorksheetRowCellString(ws, row, dictFields["定价"]) == "") continue;
                        MD.定价 = Convert.ToDouble(ExcelWrapper.GetWorksheetRowCellString(ws, row, dictFields["定价"]));
                        MD.书名 = ExcelWrapper.GetWorksheetRowCellString(ws, row, dictFields["书名"]);
                        // MD is reused for every row, so 作者 is only overwritten when that column
                        // exists.
                        if (dictFields.ContainsKey("作者"))
                        {
                            MD.作者 = ExcelWrapper.GetWorksheetRowCellString(ws, row, dictFields["作者"]);
                        }
                        // A blank cell becomes 0. Any other text must parse as an int, or Convert
                        // throws.
                        MD.书商ID = ExcelWrapper.GetWorksheetRowCellString(ws, row, dictFields["书商ID"]) == "" ? 0 : Convert.ToInt32(ExcelWrapper.GetWorksheetRowCellString(ws, row, dictFields["书商ID"]));
                        if (MD.书商ID == 0)
                        {
                            intDealerIDEquals0++;
                        }
                        Dal.Insert(MD);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #region　import other

        /// <summary>
        /// For a digit string, 9787111234567 starts with 978 and keeps its first 12 digits, giving
        /// 978711123456. 7111234567 starts with 7 and becomes 978 plus its first 9 digits, which
        /// also gives 978711123456. Anything else gives an empty string, and that row is skipped.
        /// </summary>
        private string ISBN2ISBN12(string isbn)
        {
            isbn = GlbFuncIntf.GetDigit(isbn);
            if (isbn.Length >= 12 && isbn.Substring(0, 3) == "978")
            {
                isbn = isbn.Substring(0, 12);
            }
            else if (isbn.Length >= 9 && isbn.Substring(0, 1) == "7")
            {
                isbn = "978" + isbn.Substring(0, 9);
            }
            else
            {
                isbn = "";
            }
            return isbn;
        }

        #endregion

        public void DoImport(out int intImport, out int intAuthor, out int intNoBook)
        {
            Dal.DoImport(out intImport, out intAuthor, out intNoBook);
        } 
    }
}
