/*
 * Builds the default sort clause for leave-school records by Number ascending, and true gives
 * "LeaveSchool.Number asc".
 */
namespace Zaltavan.School.Approvals;

public static class LeaveSchoolConsts
{
    private const string DefaultSorting = "{0}Number asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "LeaveSchool." : string.Empty);
    }
}
