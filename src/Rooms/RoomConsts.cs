/*
 * Builds the default sort clause for room queries, which orders by Name ascending.
 */
namespace Zaltavan.School.Rooms;

public static class RoomConsts
{
    private const string DefaultSorting = "{0}Name asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        // Passing true gives "Room.Name asc" and passing false gives "Name asc".
        return string.Format(DefaultSorting, withEntityName ? "Room." : string.Empty);
    }
}
