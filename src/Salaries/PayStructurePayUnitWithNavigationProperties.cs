/*
 * Bundles a PayStructurePayUnit with the PayUnit and PayStructure it joins, for combined query
 * results.
 */
namespace Zaltavan.School.Salaries;

public class PayStructurePayUnitWithNavigationProperties
{
    public PayStructurePayUnit PayStructurePayUnit { get; set; }

    public PayUnit PayUnit { get; set; }

    public PayStructure PayStructure { get; set; }
}
