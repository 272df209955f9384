/*
 * Ties MD_BookGeneralOutputFile to DAL_BookGeneralOutputFile through the generic BLL_OB base and
 * adds only a read-write model property. Its backing field starts as a new instance, so it is not
 * null before being set.
 */
using OBModel.BookQry;

namespace PELTEZO.BookQry
{
    public class BLL_BookGeneralOutputFile : PELTEZO.BLL_OB<MD_BookGeneralOutputFile, OBDAL.BookQry.DAL_BookGeneralOutputFile> 
    {
        /// <summary>
      /// 声明一个MD_BookGeneralOutputFile属性
      /// </summary>
        public MD_BookGeneralOutputFile BookGeneralOutputFile
        {
            get { return _bookgeneraloutputfile; }
            set { _bookgeneraloutputfile = value; }
        }

        /// <summary>
        /// 实例化model对象
        /// </summary>
        private MD_BookGeneralOutputFile _bookgeneraloutputfile = new MD_BookGeneralOutputFile();
          

        public BLL_BookGeneralOutputFile()
		{		
		}
    } 
}
