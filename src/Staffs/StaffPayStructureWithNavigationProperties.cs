using Zaltavan.School.Salaries;

namespace Zaltavan.School.Staffs;

/// <summary>
/// Bundles a StaffPayStructure with its Staff and PayStructure for combined query results.
/// </summary>
public class StaffPayStructureWithNavigationProperties
{
    public StaffPayStructure StaffPayStructure { get; set; }

    public Staff Staff { get; set; }

    public PayStructure PayStructure { get; set; }
}
