/*
 * Holds the NATIVEPLACEID and NATIVEPLACENAME values that NativePlaceDAL's lookup selects.
 */
namespace ZYHISModel.DICT
{
    /// <summary>
    /// 籍贯，表 NATIVEPLACE
    /// </summary>
    public class NativePlace
    {
        public decimal NativePlaceId { get; set; }
        public string NativePlaceName { get; set; }
    }
}
