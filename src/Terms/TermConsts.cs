/*
 * Default term sort is Name ascending, or "Term.Name asc" when withEntityName is true.
 */
namespace Zaltavan.School.Terms;

public static class TermConsts
{
    private const string DefaultSorting = "{0}Name asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "Term." : string.Empty);
    }
}
