/*
 * Declares a delegate that takes one text line and returns a bool.
 */
using System.Data.SqlClient;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader
{
    internal delegate bool delReadLine(string line);
}
