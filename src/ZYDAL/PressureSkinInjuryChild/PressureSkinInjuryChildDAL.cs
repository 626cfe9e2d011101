/*
 * Data access for the injury sites of a pressure skin injury register, kept in two tables with the
 * same role: PRESSURE_SKIN_INJURY_CHILD for in-hospital sites and OUT_PRESSURE_SKIN_INJURY_CHILD
 * for out-of-hospital ones. Each table has an insert, a delete by card and a list by card; only
 * the in-hospital table also has an update and a lookup filtered by site. Site rows are tied to
 * their register only through CARD_NO_CHILD, and lists come back in CHILD_ID order.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.PressureSkinInjuryChild
{
    /// <summary>
    /// 压力性皮肤损伤部位：院内 PRESSURE_SKIN_INJURY_CHILD、院外 OUT_PRESSURE_SKIN_INJURY_CHILD，
    /// 按 CARD_NO_CHILD（登记表卡号）属于一张登记表；修改登记表时先按卡号删除再重新添加
    /// </summary>
    public interface IPressureSkinInjuryChild
    {
        /// <summary>
        /// 单独添加的部位的ID（序列 SEQ_PRESSURE_SKIN_INJURY_CHILD 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();

        /// <summary>
        /// 单独添加一个部位（卡号、ID 已由BLL生成）
        /// </summary>
        bool AddChild(Model.PRESSURE_SKIN_INJURY_CHILD model);

        /// <summary>
        /// 修改卡号为 CARD_NO 的部位 PRESSURE_SKIN_SITE 的内容
        /// </summary>
        bool UpdateChild(Model.PRESSURE_SKIN_INJURY_CHILD model, string CARD_NO);

        /// <summary>
        /// 卡号为 CardNo 的院内部位；PlssureUlcersSite 不为空时只取该部位
        /// </summary>
        DataSet GetCardDataByCardId(string PlssureUlcersSite, string CardNo);
        bool AddPressureSkinInjuryChildNew(Model.PRESSURE_SKIN_INJURY_CHILD model);

        /// <summary>
        /// 按卡号删除院内部位，没有部位时也返回true
        /// </summary>
        bool DeletePressureSkinChild(string cardNo);
        DataSet GetPressureSkinInjurySite(string cardNo);
        bool AddOutPressureSkinInjuryChild(Model.OUT_PRESSURE_SKIN_INJURY_CHILD modelOutChild);

        /// <summary>
        /// 按卡号删除院外部位，没有部位时也返回true
        /// </summary>
        bool DeleteOutPressureSkinChild(string cardNo);
        DataSet GetPOutressureSkinInjurySite(string cardNo);
    }

    public class PressureSkinInjuryChildDAL : AbstractDAL, IPressureSkinInjuryChild
    {
        public string GetMaxAndCardNo()
        {
            // This sequence is separate from the register's SEQ_PRESSURE_SKIN_INJURY, so a site ID
            // and the register's number come from different counters.
            return NextVal("SEQ_PRESSURE_SKIN_INJURY_CHILD").ToString();
        }

        public bool AddChild(Model.PRESSURE_SKIN_INJURY_CHILD model)
        {
            // Does the same insert as AddPressureSkinInjuryChildNew; true only when Insert returns
            // a positive count.
            return Insert("PRESSURE_SKIN_INJURY_CHILD", model) > 0;
        }

        public bool UpdateChild(Model.PRESSURE_SKIN_INJURY_CHILD model, string CARD_NO)
        {
            // A site row is identified by the card number plus PRESSURE_SKIN_SITE, so the site
            // itself cannot be renamed here. The card number comes from the CARD_NO argument, not
            // from the model. Every listed detail column is overwritten in one statement, and a
            // site that matches no row gives false.
            return ExecuteSql("UPDATE PRESSURE_SKIN_INJURY_CHILD SET OTHER_PRESSURE_SKIN_SITE = :OTHER_PRESSURE_SKIN_SITE, SIZES = :SIZES, STEALTH_SAID = :STEALTH_SAID,"
                + " WOUND_COLOR = :WOUND_COLOR, PERCOLATE = :PERCOLATE, PERCOLATE_COLOR = :PERCOLATE_COLOR, OTHER_PERCOLATE_COLOR = :OTHER_PERCOLATE_COLOR,"
                + " SURROUDING_SKIN = :SURROUDING_SKIN, OTHER_SURROUDING_SKIN = :OTHER_SURROUDING_SKIN, SMELLS = :SMELLS, OTHER_SMELL = :OTHER_SMELL,"
                + " EDGE = :EDGE, OTHER_EDGE = :OTHER_EDGE, PAIN = :PAIN, MANY_STAGES = :MANY_STAGES, STAGES = :STAGES, DIRECT = :DIRECT, COLOR_SIZE = :COLOR_SIZE,"
                + " COLOR_SIZEONE = :COLOR_SIZEONE, COLOR_SIZETWO = :COLOR_SIZETWO, COLOR_SIZETHREE = :COLOR_SIZETHREE, COLOR_SIZEFOUR = :COLOR_SIZEFOUR"
                + " WHERE CARD_NO_CHILD = :cardNo AND PRESSURE_SKIN_SITE = :PRESSURE_SKIN_SITE",
                P("OTHER_PRESSURE_SKIN_SITE", model.OTHER_PRESSURE_SKIN_SITE), P("SIZES", model.SIZES), P("STEALTH_SAID", model.STEALTH_SAID),
                P("WOUND_COLOR", model.WOUND_COLOR), P("PERCOLATE", model.PERCOLATE), P("PERCOLATE_COLOR", model.PERCOLATE_COLOR), P("OTHER_PERCOLATE_COLOR", model.OTHER_PERCOLATE_COLOR),
                P("SURROUDING_SKIN", model.SURROUDING_SKIN), P("OTHER_SURROUDING_SKIN", model.OTHER_SURROUDING_SKIN), P("SMELLS", model.SMELLS), P("OTHER_SMELL", model.OTHER_SMELL),
                P("EDGE", model.EDGE), P("OTHER_EDGE", model.OTHER_EDGE), P("PAIN", model.PAIN), P("MANY_STAGES", model.MANY_STAGES), P("STAGES", model.STAGES), P("DIRECT", model.DIRECT),
                P("COLOR_SIZE", model.COLOR_SIZE), P("COLOR_SIZEONE", model.COLOR_SIZEONE), P("COLOR_SIZETWO", model.COLOR_SIZETWO), P("COLOR_SIZETHREE", model.COLOR_SIZETHREE),
                P("COLOR_SIZEFOUR", model.COLOR_SIZEFOUR), P("cardNo", CARD_NO), P("PRESSURE_SKIN_SITE", model.PRESSURE_SKIN_SITE)) > 0;
        }

        public DataSet GetCardDataByCardId(string PlssureUlcersSite, string CardNo)
        {
            // (:site = '' OR ...) makes the site filter optional within one statement. Null is
            // turned into "" first, so a null or empty PlssureUlcersSite returns every site of the
            // card, while "X" returns only the rows whose PRESSURE_SKIN_SITE is "X".
            return Query("SELECT * FROM PRESSURE_SKIN_INJURY_CHILD WHERE CARD_NO_CHILD = :cardNo AND (:site = '' OR PRESSURE_SKIN_SITE = :site) ORDER BY CHILD_ID",
                P("cardNo", CardNo), P("site", PlssureUlcersSite ?? ""));
        }

        public bool AddPressureSkinInjuryChildNew(Model.PRESSURE_SKIN_INJURY_CHILD model)
        {
            // Identical to AddChild; both insert the model into the in-hospital table.
            return Insert("PRESSURE_SKIN_INJURY_CHILD", model) > 0;
        }

        public bool DeletePressureSkinChild(string cardNo)
        {
            // The affected count is discarded. Run before the re-adds, this clears every
            // in-hospital site of the card, so no old site stays next to the new ones.
            ExecuteSql("DELETE FROM PRESSURE_SKIN_INJURY_CHILD WHERE CARD_NO_CHILD = :cardNo", P("cardNo", cardNo));
            return true;
        }

        public DataSet GetPressureSkinInjurySite(string cardNo)
        {
            // Returns the same rows as GetCardDataByCardId with an empty site.
            return Query("SELECT * FROM PRESSURE_SKIN_INJURY_CHILD WHERE CARD_NO_CHILD = :cardNo ORDER BY CHILD_ID", P("cardNo", cardNo));
        }

        public bool AddOutPressureSkinInjuryChild(Model.OUT_PRESSURE_SKIN_INJURY_CHILD modelOutChild)
        {
            // Out-of-hospital sites use their own table and model type and are read back by
            // GetPOutressureSkinInjurySite.
            return Insert("OUT_PRESSURE_SKIN_INJURY_CHILD", modelOutChild) > 0;
        }

        public bool DeleteOutPressureSkinChild(string cardNo)
        {
            // As with the in-hospital delete, the count is discarded and true is returned whenever
            // ExecuteSql returns.
            ExecuteSql("DELETE FROM OUT_PRESSURE_SKIN_INJURY_CHILD WHERE CARD_NO_CHILD = :cardNo", P("cardNo", cardNo));
            return true;
        }

        public DataSet GetPOutressureSkinInjurySite(string cardNo)
        {
            return Query("SELECT * FROM OUT_PRESSURE_SKIN_INJURY_CHILD WHERE CARD_NO_CHILD = :cardNo ORDER BY CHILD_ID", P("cardNo", cardNo));
        }
    }
}
