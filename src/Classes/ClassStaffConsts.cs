/*
 * Builds the default sort clause by ClassId ascending, and true gives "ClassStaff.ClassId asc".
 */
namespace Zaltavan.School.Classes;

public static class ClassStaffConsts
{
    private const string DefaultSorting = "{0}ClassId asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "ClassStaff." : string.Empty);
    }
}
