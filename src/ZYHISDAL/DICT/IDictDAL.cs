/*
 * Declares an empty interface that extends IDAL and adds no members.
 */
namespace ZYHISDAL.DICT
{
    public interface IDictDAL : IDAL
    {
    }
}
