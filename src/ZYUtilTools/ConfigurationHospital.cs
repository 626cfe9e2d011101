namespace ZYUtilTools
{
    /// <summary>
    /// 医院版本的报告卡设置
    /// </summary>
    public static class ConfigurationHospital
    {
        /// <summary>
        /// 医院版本报告卡的卡片类型（卡号前缀见 ZYAERSPubClass.GetGetReportNameType）
        /// </summary>
        public static class ReportCardNameType
        {
            /// <summary>
            /// 跌倒坠床报告卡（HS版），卡号前缀 FEH
            /// </summary>
            public const ZYUtilTools.ReportCardNameType Fall_Event_New_HS = ZYUtilTools.ReportCardNameType.FEH;
        }
    }
}
