/*
 * Keeps processing reminders for report cards in MESSAGE_DEAL_DETAIL. Reminder rows are inserted,
 * listed newest first as the unread ones of given reporters in a fixed set of card states, and
 * flipped to read per card number, with the read time set by the database.
 */
using System;
using System.Data;
using ZYHISDAL;
using ZYModel.ZYAERS;

namespace ZYDAL.DealDetailPage
{
    /// <summary>
    /// 卡片处理消息提醒：MESSAGE_DEAL_DETAIL 表，IS_READ 1已读
    /// </summary>
    public interface IDealDetailPage
    {
        /// <summary>
        /// 上报人（UserSysId 为 GetAllUserSysId 的结果 a','b）未读的退回修改、补充拟制卡片
        /// </summary>
        DataSet GetDealDetailPage(string UserSysId);
        bool AddDealDetail(MESSAGE_DEAL_DETAIL models);

        /// <summary>
        /// 卡片（卡号）的未读提醒置为已读；没有未读提醒时返回false
        /// </summary>
        bool UpdateDealDetailPage(string cardId);
    }

    public class DealDetailPageDAL : AbstractDAL, IDealDetailPage
    {
        public DataSet GetDealDetailPage(string UserSysId)
        {
            // Splitting on the ',' separator turns a','b into [a, b] and a single id into a
            // one-element array, which is bound as an array for = ANY.
            string[] userSysIds = UserSysId.Split(new string[] { "','" }, StringSplitOptions.None);
            return Query("SELECT ID, CARD_NO, CARD_NAME, CARD_STATE, CARD_TYPE, REPORT_USER_SYS_ID, CREATE_TIME FROM MESSAGE_DEAL_DETAIL"
                + " WHERE IS_READ = 0 AND REPORT_USER_SYS_ID = ANY(:ids) AND CARD_STATE IN ('1', '21', '23', '44') ORDER BY CREATE_TIME DESC, ID DESC",
                P("ids", userSysIds));
        }

        public bool AddDealDetail(MESSAGE_DEAL_DETAIL models)
        {
            return Insert("MESSAGE_DEAL_DETAIL", models) > 0;
        }

        public bool UpdateDealDetailPage(string cardId)
        {
            // Marks every unread reminder of the card, whoever reported it. A repeat call finds
            // none with IS_READ = 0 and returns false.
            return ExecuteSql("UPDATE MESSAGE_DEAL_DETAIL SET IS_READ = 1, READ_TIME = now() WHERE CARD_NO = :card_no AND IS_READ = 0", P("card_no", cardId)) > 0;
        }
    }
}
