/*
 * Declares an engine that runs an IImportLogic and exposes its parameter source, logic, result and
 * termination flag, plus three DataRow arrays named for ISBN, author and title string replacement.
 */
using System.Data;
using System.Data.SqlClient;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core;

namespace PELTEZO.SaleDataHandle.PreImport.Core
{
    public interface IDataEngine
    {
        void Run(IImportLogic logic);
        bool IsDeleteInserted { get; set; }

        IDataSourceParameter Paramerter { get; }

        IImportLogic Logic { get; }

        Retv Ret { get; }

        //处理终止
        bool IsTerminated { get; }

        DataRow[] StringReplaceForISBN { get; }

        DataRow[] StringReplaceForAuthor { get; }

        DataRow[] StringReplaceForTitle { get; }
    }
}
