/*
 * LoadingMyDesktopInFo gets an IMessage data-access object through GetDALInstance with the
 * inherited transfer and returns its DataTable unchanged; BMessage calls it once per desktop
 * request.
 */
using TelbeTo;
using ZYDAL.Message;
using ZYUtilTools;
using System.Data;
namespace ZYBLL.Message
{
    public class MessageBll:AbstractBLL
    {
         public MessageBll(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

         public MessageBll(ITransfer transfer,HISDataObj hisDataObj)
       : base(transfer, hisDataObj)
        { }



        /// <summary>
        /// 接待桌面消息
        /// </summary>
        /// <returns></returns>
         public DataTable LoadingMyDesktopInFo()
         {
             IMessage messageDAL = this.GetDALInstance<IMessage>(this.transfer);
             return messageDAL.LoadingMyDesktopInFo();
         }
    }
}
