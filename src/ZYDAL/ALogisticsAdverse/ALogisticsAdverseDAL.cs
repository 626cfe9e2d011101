/*
 * Stores and reads administrative, public-security and other adverse-event cards in
 * ADMIN_ADVERSE_EVENT, with the people involved in MEDICAL_ADVERSE_EVENT_PERSON. List and
 * statistic queries join fixed SQL to caller-supplied condition text. ProcessLogJoin supplies the
 * L and X process-log joins that those conditions refer to. Single-card reads pass the card number
 * as a named parameter. UpdateData keeps the CARD_TYPE state column out of the write, leaving
 * state changes to UpdateCardState; UpdateDataTL uses the plain generic Update.
 */
using System;
using System.Data;
using Model;
using ZYHISDAL;

namespace ZYDAL.ALogisticsAdverse
{
    /// <summary>
    /// 行政后勤（AL）、治安（PS）、其他（OE）不良事件报告卡，表 ADMIN_ADVERSE_EVENT；卡片状态为 CARD_TYPE，作废为 CANCEL_DATA = 1
    /// </summary>
    public interface IALogisticsAdverse
    {
        /// <summary>
        /// 按事件类型（ALOGISTICS_EVENT_TYPE）统计卡片数：TYPE_ID、TYPE_NAME、PARENT_ID、ALCOUNT；
        /// pageType 为 PubSecAdverse 时按治安事件类型，否则按行政后勤事件类型（大类、小类各计一次）；
        /// 条件中 T 为卡片，L 为流程记录，REPLACE_REPORT_DATE_NAME、REPLACE_REPORT_DEPT_NAME 在 selectType 为 0 时换为上报日期、上报科室，否则为处理日期、责任科室
        /// </summary>
        DataTable ALogisticsData(string strWhere, string pageType, string selectType);

        /// <summary>
        /// 新卡片的 AUTO_ID（序列 SEQ_ADMIN_ADVERSE_EVENT 的下一个值）
        /// </summary>
        string GetMaxIdentityKey();
        /// <summary>
        /// Inserts the model as a new row; returns true when the base Insert reports at least one
        /// affected row.
        /// </summary>
        bool SubmitData(ADMIN_ADVERSE_EVENT model);

        /// <summary>
        /// 修改卡片中有值的列，卡片状态（CARD_TYPE）不变，由 UpdateCardState 修改
        /// </summary>
        bool UpdateData(ADMIN_ADVERSE_EVENT model);

        /// <summary>
        /// 查询卡片：条件中 A 为卡片，L、X 为流程记录（见 ProcessLogJoin），可以带 ORDER BY；
        /// 另有 REPORT_USER_SYS_ID（即 USER_SYS_ID）、PAT_IN_HOS_ID（即 PAT_IN_HOS_CODE）、WARD_ID（卡片不记病区，为空）
        /// </summary>
        DataSet GetList(string strWhere, string OverTimeDeal);

        /// <summary>
        /// 作废卡片，cardId 为带引号、逗号分隔的卡号
        /// </summary>
        bool DeleteList(string cardId);

        /// <summary>
        /// 治安事件类型（ALOGISTICS_EVENT_TYPE 中 EVENT_KIND 为 2 的）
        /// </summary>
        DataSet GetPublicOrderEventType();
        /// <summary>
        /// Returns the card with its people loaded, or null when no card has that number.
        /// </summary>
        ADMIN_ADVERSE_EVENT_ADAPTER GetAdapterAdminAdverseEvent(string CARD_NO);

        /// <summary>
        /// 更新卡片状态，cardOldState 为 null 时不限原状态
        /// </summary>
        bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, DateTime lastUpdateDate, string LastUpdateBy);

        /// <summary>
        /// 分项统计卡片数：ID、NAME、NUM；query_type_select 为“统计项Ψ页面”，统计项 1上报科室 2发生时间段 3发生地点 4事件级别 5不良后果 6医疗纠纷 7事件类型（按页面）；
        /// 条件中 T 为卡片，L 为流程记录
        /// </summary>
        DataSet LoadingLogisticsData(string strWhere, string query_type_select, string selectType);

        /// <summary>
        /// 打印：卡片及其当事人两个表
        /// </summary>
        DataSet PrintALogisticsAdverseEventCardByNo(string cardNo);

        /// <summary>
        /// 保存讨论记录（DISCUSS_*）
        /// </summary>
        bool UpdateDataTL(ADMIN_ADVERSE_EVENT model);

        /// <summary>
        /// 卡片的讨论记录，没有讨论记录时无数据
        /// </summary>
        DataSet GetCardDataByCardIdTL(string cardId);
        /// <summary>
        /// Returns the card row alone, without the people table that
        /// PrintALogisticsAdverseEventCardByNo adds.
        /// </summary>
        DataSet PrintTL(string cardNo);
    }

    public class ALogisticsAdverseDAL : AbstractDAL, IALogisticsAdverse
    {
        public DataTable ALogisticsData(string strWhere, string pageType, string selectType)
        {
            // Placeholders in the caller's condition are swapped before use. With selectType 1,
            // "AND REPLACE_REPORT_DATE_NAME >= x" becomes "AND L.PROCESSE_DATE >= x", while 0
            // keeps the card's own T.REPORT_DATE. A null strWhere throws here.
            string where = strWhere.Replace("REPLACE_REPORT_DATE_NAME", selectType == "0" ? "T.REPORT_DATE" : "L.PROCESSE_DATE")
                .Replace("REPLACE_REPORT_DEPT_NAME", selectType == "0" ? "T.REPORT_DEPT_NAME" : "L.DUTY_DEPTMENT");
            // Type ids are cast to varchar because they are compared with the card's text columns.
            // On the non-public-security path, a card joins once for its parent type and once for
            // its child type, so both levels get a count.
            string type = pageType == "PubSecAdverse"
                ? "E.EVENT_KIND = 2 AND T.PUBLIC_ORDER_EVENT_TYPE = CAST(E.TYPE_ID AS varchar)"
                : "E.EVENT_KIND = 1 AND (T.ALOGISTICS_EVENT_TYPE = CAST(E.TYPE_ID AS varchar) OR T.ALOGISTICS_EVENT_TYPE_CHILD = CAST(E.TYPE_ID AS varchar))";
            // Cancelled cards are excluded before grouping, and strWhere follows that fixed
            // condition, so it should start with AND. L must come from ProcessLogJoin.L for the
            // replaced date and department names to resolve.
            return Query("SELECT E.TYPE_ID, E.TYPE_NAME, E.PARENT_ID, COUNT(*) AS ALCOUNT FROM ADMIN_ADVERSE_EVENT T JOIN ALOGISTICS_EVENT_TYPE E ON " + type
                + ProcessLogJoin.L("T.CARD_NO") + " WHERE T.CANCEL_DATA = 0 " + where + " GROUP BY E.TYPE_ID, E.TYPE_NAME, E.PARENT_ID").Tables[0];
        }

        public string GetMaxIdentityKey()
        {
            // The id comes from the database sequence, so separate calls get distinct values; it
            // is returned as text.
            return NextVal("SEQ_ADMIN_ADVERSE_EVENT").ToString();
        }

        public bool SubmitData(ADMIN_ADVERSE_EVENT model)
        {
            return Insert("ADMIN_ADVERSE_EVENT", model) > 0;
        }

        public bool UpdateData(ADMIN_ADVERSE_EVENT model)
        {
            // CARD_TYPE is blanked so the generic Update leaves the state column alone. It is
            // restored afterwards so the caller's model keeps its state value.
            decimal? state = model.CARD_TYPE;
            model.CARD_TYPE = null;
            int rows = Update("ADMIN_ADVERSE_EVENT", model, "CARD_NO");
            model.CARD_TYPE = state;
            return rows > 0;
        }

        public DataSet GetList(string strWhere, string OverTimeDeal)
        {
            // WHERE 1=1 lets strWhere start with AND, and because strWhere comes last it may also
            // carry ORDER BY. No CANCEL_DATA filter is applied, so cancelled cards appear unless
            // the condition excludes them. OverTime keys its clause on CARD_NO and the CARD_TYPE
            // state.
            return Query("SELECT A.*, A.USER_SYS_ID AS REPORT_USER_SYS_ID, A.PAT_IN_HOS_CODE AS PAT_IN_HOS_ID, CAST(NULL AS varchar) AS WARD_ID FROM ADMIN_ADVERSE_EVENT A"
                + ProcessLogJoin.L("A.CARD_NO") + ProcessLogJoin.X("A.CARD_NO") + " WHERE 1=1" + ProcessLogJoin.OverTime(OverTimeDeal, "A.CARD_NO", "A.CARD_TYPE") + " " + strWhere);
        }

        public bool DeleteList(string cardId)
        {
            // cardId may hold several quoted, comma-separated numbers; CancelCards marks every
            // listed row.
            return CancelCards("ADMIN_ADVERSE_EVENT", "CARD_NO", cardId);
        }

        public DataSet GetPublicOrderEventType()
        {
            // Invalidated types are hidden, and ordering by PARENT_ID then ORDER_NO keeps each
            // parent's children together.
            return Query("SELECT TYPE_ID, TYPE_NAME, PARENT_ID FROM ALOGISTICS_EVENT_TYPE WHERE FLAG_INVALID = 0 AND EVENT_KIND = 2 ORDER BY PARENT_ID, ORDER_NO");
        }

        public ADMIN_ADVERSE_EVENT_ADAPTER GetAdapterAdminAdverseEvent(string CARD_NO)
        {
            ADMIN_ADVERSE_EVENT_ADAPTER model = GetModel<ADMIN_ADVERSE_EVENT_ADAPTER>(Query("SELECT * FROM ADMIN_ADVERSE_EVENT WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO)));
            // People are loaded only when the card exists, so a missing card returns null rather
            // than an empty adapter.
            if (model != null)
            {
                // People are matched on MEDICAL_CARD_NO and returned in AUTO_ID order.
                model.EVENT_PERSONS = DataTableToList<MEDICAL_ADVERSE_EVENT_PERSON>(Query("SELECT * FROM MEDICAL_ADVERSE_EVENT_PERSON WHERE MEDICAL_CARD_NO = :cardNo ORDER BY AUTO_ID", P("cardNo", CARD_NO)).Tables[0]);
            }
            return model;
        }

        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState, DateTime lastUpdateDate, string LastUpdateBy)
        {
            // Besides the state change, the extra SET fragment stamps LAST_UPDATE_DATE and
            // LAST_UPDATE_BY from the two named parameters.
            return SetCardState("ADMIN_ADVERSE_EVENT", "CARD_NO", "CARD_TYPE", CARD_NO, cardOldState, cardNewState, ", LAST_UPDATE_DATE = :updateDate, LAST_UPDATE_BY = :updateBy",
                P("updateDate", lastUpdateDate), P("updateBy", LastUpdateBy));
        }

        public DataSet LoadingLogisticsData(string strWhere, string query_type_select, string selectType)
        {
            // query_type_select is split on Ψ: "7ΨPubSecAdverse" gives statistic 7 on the
            // public-security page, and a value without Ψ leaves page empty.
            string[] type = query_type_select.Split('Ψ');
            string page = type.Length > 1 ? type[1] : "";
            string id;
            string name;
            // Codes 1 to 6 pick a card column directly; 7 and any unrecognised code fall to
            // default and count by event type.
            switch (type[0])
            {
                case "1":
                    // Only the department statistic has separate id and name columns; the other
                    // codes use one column for both.
                    id = "T.REPORT_DEPT_ID";
                    name = "T.REPORT_DEPT_NAME";
                    break;
                case "2":
                    id = name = "T.DATE_TYPE";
                    break;
                case "3":
                    id = name = "T.EVENT_TOOK_PLACE";
                    break;
                case "4":
                    id = name = "T.EVENT_LEVEL";
                    break;
                case "5":
                    id = name = "T.BAD_EVENT_RESULT";
                    break;
                case "6":
                    id = name = "T.MDEICAL_TANGLE";
                    break;
                default:
                    // The page picks which type column to count; any page other than ALogistics or
                    // PubSecAdverse counts by OTHER_ADVERSE_EVENT_NAME.
                    if (page == "ALogistics")
                    {
                        id = "T.ALOGISTICS_EVENT_TYPE";
                    }
                    else if (page == "PubSecAdverse")
                    {
                        id = "T.PUBLIC_ORDER_EVENT_TYPE";
                    }
                    else
                    {
                        id = "T.OTHER_ADVERSE_EVENT_NAME";
                    }
                    // COALESCE shows the raw stored value when a code has no matching row in
                    // ALOGISTICS_EVENT_TYPE.
                    name = "COALESCE(E.TYPE_NAME, " + id + ")";
                    break;
            }
            // The LEFT JOIN is always present so that E exists for the default branch, and cards
            // without a matching type still count. Cancellation is not filtered here, and rows
            // come back largest count first.
            return Query("SELECT " + id + " AS ID, " + name + " AS NAME, COUNT(*) AS NUM FROM ADMIN_ADVERSE_EVENT T"
                + " LEFT JOIN ALOGISTICS_EVENT_TYPE E ON CAST(E.TYPE_ID AS varchar) = " + (page == "PubSecAdverse" ? "T.PUBLIC_ORDER_EVENT_TYPE" : "T.ALOGISTICS_EVENT_TYPE")
                + ProcessLogJoin.L("T.CARD_NO") + " WHERE 1=1 " + strWhere + " GROUP BY " + id + ", " + name + " ORDER BY NUM DESC");
        }

        public DataSet PrintALogisticsAdverseEventCardByNo(string cardNo)
        {
            // Both statements run in one batch sharing :cardNo, so one round trip returns the card
            // and its people. The names set below let callers reach the tables by name instead of
            // by index.
            DataSet ds = Query("SELECT A.* FROM ADMIN_ADVERSE_EVENT A WHERE A.CARD_NO = :cardNo;"
                + " SELECT P.* FROM MEDICAL_ADVERSE_EVENT_PERSON P WHERE P.MEDICAL_CARD_NO = :cardNo ORDER BY P.AUTO_ID", P("cardNo", cardNo));
            ds.Tables[0].TableName = "ADMIN_ADVERSE_EVENT";
            ds.Tables[1].TableName = "MEDICAL_ADVERSE_EVENT_PERSON";
            return ds;
        }

        public bool UpdateDataTL(ADMIN_ADVERSE_EVENT model)
        {
            // Unlike UpdateData, CARD_TYPE is not blanked, so any state value on the model is
            // written along with the discussion fields.
            return Update("ADMIN_ADVERSE_EVENT", model, "CARD_NO") > 0;
        }

        public DataSet GetCardDataByCardIdTL(string cardId)
        {
            return Query("SELECT CARD_NO, CARD_NAME, DISCUSS_DEPT, DISCUSS_DATE, DISCUSS_HOST, DISCUSS_TAKER, DISCUSS_PARTICIPANTS, DISCUSS_EVENT_COURSE, DISCUSS_SCIENTIFIC_COMMITTEE,"
                + " DISCUSS_DEPT_OPINIONS, DISCUSS_MEASURES FROM ADMIN_ADVERSE_EVENT WHERE CARD_NO = :cardNo AND DISCUSS_DATE IS NOT NULL", P("cardNo", cardId));
        }

        public DataSet PrintTL(string cardNo)
        {
            // Returns one table holding the full card row, with no people table.
            return Query("SELECT A.* FROM ADMIN_ADVERSE_EVENT A WHERE A.CARD_NO = :cardNo", P("cardNo", cardNo));
        }
    }
}
