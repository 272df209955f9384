/*
 * Answers three yes/no questions about a publisher. Each method sets a command type and one key on
 * the shared model MD, then runs the data layer's scalar query through the base Scalar(). Type 1
 * checks that an ID exists, type 2 checks whether a name is taken, and type 3 looks for anything
 * that blocks deletion.
 */
using OBSystem2014.Core.BLLIntf;
using OBDAL;
using OBModel;

namespace PELTEZO
{
    public class BLL_BaseInfo_Publish : BLL_OB<MD_BaseInfo_Publish, DAL_BaseInfo_Publish>
    {
        /// <summary>
        /// 出版社是否可以删除
        /// </summary>
        /// <param name="publishID">出版社ID</param>
        /// <returns>True-可以删除</returns>
        public bool CanDel(int publishID)
        {
            MD.CmdType = 3;
            MD.publishID = publishID;
            // A null scalar means the type-3 query found nothing for this publisher, and that is
            // read as deletable.
            return Scalar()==null;
        }

        /// <summary>
        /// 出版社重名验证
        /// </summary>
        /// <param name="publishName">出版社名称</param>
        /// <returns>True-已存在</returns>
        public bool ExistsPublishName(string publishName)
        {
            MD.CmdType = 2;
            MD.publishName = publishName;
            return Scalar() != null;
        }

        /// <summary>
        /// 出版社ID存在性验证
        /// </summary>
        /// <param name="publishID"></param>
        /// <returns>true-存在</returns>
        public bool ExistPublishID(int publishID)
        {
            MD.CmdType = 1;
            MD.publishID = publishID;
            return Scalar() != null;
        }
    }
}
