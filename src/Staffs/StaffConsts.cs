/*
 * Builds the default sort clause for staff queries, which orders by Name ascending.
 */
namespace Zaltavan.School.Staffs;

public static class StaffConsts
{
    private const string DefaultSorting = "{0}Name asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        // Passing true gives "Staff.Name asc" and passing false gives "Name asc".
        return string.Format(DefaultSorting, withEntityName ? "Staff." : string.Empty);
    }
}
