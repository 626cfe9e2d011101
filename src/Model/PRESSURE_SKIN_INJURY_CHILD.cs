/*
 * Carries the wound description of one injured site as plain settable properties, with no
 * validation. Most choices are stored as text, and the paired OTHER_* fields hold free text beside
 * them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 压力性皮肤损伤院内损伤部位：CARD_NO_CHILD、CARD_ID_CHILD 为所属登记表的卡号和ID（单独添加的部位为自己的卡号和ID）
    /// </summary>
    public class PRESSURE_SKIN_INJURY_CHILD
    {
        /// <summary>
        /// CARD_ID_CHILD is a nullable decimal and CARD_NO_CHILD is a string, so each of them can
        /// be unset on its own.
        /// </summary>
        public decimal? CARD_ID_CHILD { get; set; }
        public string CARD_NO_CHILD { get; set; }
        public DateTime? CREAT_DATE { get; set; }
        public string PRESSURE_SKIN_SITE { get; set; }
        public string OTHER_PRESSURE_SKIN_SITE { get; set; }
        public string SIZES { get; set; }
        public string STEALTH_SAID { get; set; }
        public string WOUND_COLOR { get; set; }
        public string PERCOLATE { get; set; }
        public string PERCOLATE_COLOR { get; set; }
        public string OTHER_PERCOLATE_COLOR { get; set; }
        public string SURROUDING_SKIN { get; set; }
        public string OTHER_SURROUDING_SKIN { get; set; }
        public string SMELLS { get; set; }
        public string OTHER_SMELL { get; set; }
        public string EDGE { get; set; }
        public string OTHER_EDGE { get; set; }
        public string PAIN { get; set; }
        public string MANY_STAGES { get; set; }
        public string STAGES { get; set; }
        public string DIRECT { get; set; }
        public string COLOR_SIZE { get; set; }
        /// <summary>
        /// COLOR_SIZEONE to COLOR_SIZEFOUR are four parallel text fields beside COLOR_SIZE. Nothing
        /// here links them, so keeping them consistent is left to the code that fills them.
        /// </summary>
        public string COLOR_SIZEONE { get; set; }
        public string COLOR_SIZETWO { get; set; }
        public string COLOR_SIZETHREE { get; set; }
        public string COLOR_SIZEFOUR { get; set; }
    }
}
