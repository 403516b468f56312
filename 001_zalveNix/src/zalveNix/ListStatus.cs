/*
 * Four list states, whose members take the values 0 to 3 in declared order.
 */
namespace ZalveNix
{
    public enum ListStatus
    {
        ListStatusIndeterminate, ListStatusNotDone, ListStatusDone, ListStatusRemoved
    }
}
