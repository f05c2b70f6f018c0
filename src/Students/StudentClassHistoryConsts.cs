/*
 * Builds the default sort: true gives "StudentClassHistory.StudentId asc", false gives "StudentId
 * asc".
 */
namespace Zaltavan.School.Students;

public static class StudentClassHistoryConsts
{
    private const string DefaultSorting = "{0}StudentId asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "StudentClassHistory." : string.Empty);
    }
}
