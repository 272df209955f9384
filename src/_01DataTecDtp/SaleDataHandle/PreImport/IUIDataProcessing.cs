/*
 * Declares UI-facing types: a progress delegate carrying four counts, the pre-check error states
 * shown on screen, a message delegate, and an interface whose methods report messages and progress
 * with a sales room ID as the first argument.
 */
using PELTEZO;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport
{
    public delegate void HandlerImportProgress(int cur, int cnt, int newcnt, int errcnt);

    /// <summary>
    /// 枚举类型，界面使用
    /// </summary>
    public enum PreCheckErrorType
    { 
        /// <summary>
        /// Values are implicit from 0 in declaration order, so 正常 is 0.
        /// </summary>
        正常, 
        文件类型不支持, 
        文件解析异常 , 
        XLS文件达到最大行数, 
        预入库注意事项有内容, 
        配置信息异常, 
        文件类型不一致 }
}

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core
{
    public delegate void delMessage(string info);

    /// <summary>
    /// 界面不能和IDataEngine操作，界面只能操作Parameter
    /// </summary>
    public interface IUIDataProcessing
    {
        void Message(int salesroomid, string info);

        void FileProcessing(int salesroomid, int filecount, int fileindex);

        void FileRecordProcessing(int salesroomid, int rowcount, int rowindex);
    }
}
