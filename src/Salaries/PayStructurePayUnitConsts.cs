/*
 * Builds the default sort clause for PayStructurePayUnit queries, which orders by PayStructureId
 * ascending.
 */
namespace Zaltavan.School.Salaries;

public static class PayStructurePayUnitConsts
{
    private const string DefaultSorting = "{0}PayStructureId asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        // Passing true gives "PayStructurePayUnit.PayStructureId asc" and passing false gives
        // "PayStructureId asc".
        return string.Format(DefaultSorting, withEntityName ? "PayStructurePayUnit." : string.Empty);
    }
}
