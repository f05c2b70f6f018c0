/*
 * Builds the default sort clause for pay unit queries, which orders by Name ascending.
 */
namespace Zaltavan.School.Salaries;

public static class PayUnitConsts
{
    private const string DefaultSorting = "{0}Name asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        // Passing true gives "PayUnit.Name asc" and passing false gives "Name asc".
        return string.Format(DefaultSorting, withEntityName ? "PayUnit." : string.Empty);
    }
}
