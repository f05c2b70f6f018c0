/*
 * Default sort is StudentId ascending, or "StudentClass.StudentId asc" when withEntityName is
 * true.
 */
namespace Zaltavan.School.Students;

public static class StudentClassConsts
{
    private const string DefaultSorting = "{0}StudentId asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "StudentClass." : string.Empty);
    }
}
