/*
 * Passes a production name to GlbFuncIntf.JiebaSegmenter for word segmentation and returns its
 * string.
 */
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using CommonLib;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    //【ProductionInfo】
    public class BLL_ProductionInfo : BLL_OB<MD_ProductionInfo, DAL_ProductionInfo>
    {
        public string Segmenter(string productionName)
        {
            return GlbFuncIntf.JiebaSegmenter(productionName);
        }
    }
}
