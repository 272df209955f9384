/*
 * Declares the checks that vary by standard during classification and cataloguing audit: whether
 * entry points and edits are enabled for given audit states, which text boxes are read-only,
 * whether a file is added, whether to return or go to the next step, plus a batch audit value,
 * return-field text, and extraction and ID checks.
 */
using System.Data.SqlClient;

namespace PELTEZO._05NewBookStandard.NewBookAudit
{
    /// <summary>
    /// 分类编目审核时，根据标准各种变化的接口
    /// </summary>
    public interface IStdTrailIntf
    {
        //审核流程入口 
        bool CanEanleTrailRB(int stdaudit);

        //取消图书修改
        bool CanEanbleModify(int stdaudit, int kindaudit);

        //加到列表中
        bool CanAdd2Grid(string filename);

        //抽取编目信息入口
        bool CanEanleETrailRB(int stdaudit);

        /// <summary>
        /// An overload that takes a kind audit state and a data source code instead of the standard
        /// audit state.
        /// </summary>
        bool CanEanleETrailRB(int kindaudit, int datasrc);

        //待备注入口
        bool CanEanbleWaitBTrailRB(int stdaudit);

        //编目明码修改
        bool CanEnableOBKindModify();

        // 可以编辑的textbox  
        bool SetTbReadOnly(string bindingname, int fieldtype, int booktype);

        bool CanLblClick(int stdaudit);

        //返回人员
        bool IsReturn(int stdaudit);

        bool IsCanNext(int stdaudit);

        int BatStdAuditValue();

        //多域名无法关联，其中一个以分号分割 
        string SetRetFieldV(string retfields, int oldstdaudit, int stdaudit);

        bool CanExtract();

        bool NeedToCheckID();
    }
}
