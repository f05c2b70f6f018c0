/*
 * Builds the default Follow sort: true gives "Follow.Record asc", false gives "Record asc".
 */
namespace Zaltavan.School.Follows;

public static class FollowConsts
{
    private const string DefaultSorting = "{0}Record asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "Follow." : string.Empty);
    }
}
