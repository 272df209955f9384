using System.Collections.Generic;

namespace PELTEZO
{
    /// <summary>
    /// Values after AllFile are numbered implicitly from 1 in declaration order. Reordering them
    /// changes any stored values.
    /// </summary>
    public enum SFType { AllFile = 0, BookID, SysIdASerNo, ISBNAPrice };

    public delegate void HandlerBookDealerImportProgress(int curvalue, int maxvalue);

    public delegate bool delCheckContinue(string msg, string detail, bool toSure);

    //rowindex的取值范围 1, rowcount
    public delegate void delProcessRowData(int rowindex, int rowcount, object[] rowdata, delLogInfo funclog);
    public delegate void delLogInfo(int logtype, string message);

    public delegate void delOnProcessing(string filename, int rowcount, int index);

    public delegate void delProcessing(int rowindex, int result);

    public delegate void delProgressInfo(string msg);

    public delegate void delRemoveRedundant(List<string> Redundant);

    /// <summary>
    /// The header array is 0-based while column numbering starts at 1, so element [0] describes
    /// column 1.
    /// </summary>
    public interface ILoadDataIntf
    {
        //表头[0] = [1], [1] = [2]..
        object[] GetHeader(out int rowcount);
        void LoadData(delProcessRowData func, delLogInfo funclog);
    }
}
