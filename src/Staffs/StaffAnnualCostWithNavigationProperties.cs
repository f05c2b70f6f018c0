/*
 * Bundles a StaffAnnualCost with its Staff for combined query results.
 */
namespace Zaltavan.School.Staffs;

public class StaffAnnualCostWithNavigationProperties
{
    public StaffAnnualCost StaffAnnualCost { get; set; }

    public Staff Staff { get; set; }
}
