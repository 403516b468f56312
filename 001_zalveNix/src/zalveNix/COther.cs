/*
 * Declares COther, a class with no members.
 */
namespace ZalveNix
{
    class COther
    {
    }
}
