/*
 * Extends the parameter source with the business side of an import. Implementers initialise
 * parameters, list files, expose the main model and the result, and report messages and file and
 * record progress. They also carry counters for rows, successes, failures, minus records, records
 * not inserted and the total, and expose a separate Parameter object.
 */
using System.Data.SqlClient;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core
{
    /// <summary>
    /// 业务逻辑层接口，不加入PreCheck接口，分离预加工
    /// </summary>
    public interface IImportLogic : IDataSourceParameter
    {
        void InitParameter();

        //文件列表
        string[] Files { get; }

        //主表对象 
        MD_PreImport Md { get; }

        //引擎返回结果
        Retv Ret { get; }

        IDataSourceParameter Parameter { get; }

        //消息，直接写界面
        void Message(string info);

        //处理进度
        void FileProcessing(int filecount, int fileindex);

        void FileRecordProcessing(int rowcount, int rowindex);

        //数据转换后，等于0 的记录数——属于不导入范畴
        int RowCount { get; set; }

        int SuccCount { get; set; }

        int FailCount { get; set; }

        int MinusCount { get; set; }

        int NoInsertCount { get; set; }

        //合计
        int UnionCount { get; set; }

        bool IsEqualRowCount { get; }

        int RunTime { get; }
    }
}
