/*
 * Declares an internal class BEricMyDeskTop that has no members.
 */
namespace ZYBLL.MyDesktop
{
    class BEricMyDeskTop
    {
    }
}
