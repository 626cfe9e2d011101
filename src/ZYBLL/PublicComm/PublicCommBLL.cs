using System.Data;
using TelbeTo;
using ZYDAL.PublicComm;
using ZYUtilTools;

namespace ZYBLL.PublicComm
{
    public class PublicCommBLL : AbstractBLL
    {
        public PublicCommBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        public PublicCommBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 互联互通查询病人：type 1 基本信息（按门诊ID），2 住院就诊信息（按住院ID）
        /// </summary>
        public DataSet HLHTQuery(string outPatId, string patInHosId, string type)
        {
            IPublicComm dal = GetDALInstance<IPublicComm>(transfer);
            return dal.HLHTQuery(outPatId, patInHosId, type);
        }
    }
}
