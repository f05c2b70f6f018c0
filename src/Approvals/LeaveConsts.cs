/*
 * Builds the default sort clause by Number ascending, and true gives "Leave.Number asc".
 */
namespace Zaltavan.School.Approvals;

public static class LeaveConsts
{
    private const string DefaultSorting = "{0}Number asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "Leave." : string.Empty);
    }
}
