/*
 * Default student sort is Name ascending; with withEntityName true it reads "Student.Name asc".
 */
namespace Zaltavan.School.Students;

public static class StudentConsts
{
    private const string DefaultSorting = "{0}Name asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "Student." : string.Empty);
    }
}
