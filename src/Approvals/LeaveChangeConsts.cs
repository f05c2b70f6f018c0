/*
 * Builds the default sort clause for leave changes by LeaveState ascending, and true prefixes it
 * with "LeaveChange.".
 */
namespace Zaltavan.School.Approvals;

public static class LeaveChangeConsts
{
    private const string DefaultSorting = "{0}LeaveState asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "LeaveChange." : string.Empty);
    }
}
