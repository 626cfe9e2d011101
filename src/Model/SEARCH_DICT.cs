namespace Model
{
    /// <summary>
    /// 查询列表配置：某类卡片的查询列表选用的列
    /// </summary>
    public class SEARCH_DICT
    {
        public string CARD_TYPE { get; set; }
        /// <summary>
        /// 选用的列，逗号分隔
        /// </summary>
        public string COLUMN_NAME { get; set; }
    }
}
