/*
 * Builds the default sort clause for staff pay structure queries, which orders by BeginDate
 * ascending.
 */
namespace Zaltavan.School.Staffs;

public static class StaffPayStructureConsts
{
    private const string DefaultSorting = "{0}BeginDate asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        // Passing true gives "StaffPayStructure.BeginDate asc" and passing false gives "BeginDate
        // asc".
        return string.Format(DefaultSorting, withEntityName ? "StaffPayStructure." : string.Empty);
    }
}
