/*
 * Builds the default sort clause by Name ascending, and true gives "Bunk.Name asc".
 */
namespace Zaltavan.School.Bunks;

public static class BunkConsts
{
    private const string DefaultSorting = "{0}Name asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "Bunk." : string.Empty);
    }
}
