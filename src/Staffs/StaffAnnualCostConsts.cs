/*
 * Builds the default sort clause for staff annual cost queries, which orders by FiscalYearId
 * ascending.
 */
namespace Zaltavan.School.Staffs;

public static class StaffAnnualCostConsts
{
    private const string DefaultSorting = "{0}FiscalYearId asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        // Passing true gives "StaffAnnualCost.FiscalYearId asc" and passing false gives
        // "FiscalYearId asc".
        return string.Format(DefaultSorting, withEntityName ? "StaffAnnualCost." : string.Empty);
    }
}
