/*
 * Declares a class with no members, internal by default because it has no access modifier.
 */
namespace ZYBLL
{
    class CustomerAuthorizationFilter
    {
    }
}
