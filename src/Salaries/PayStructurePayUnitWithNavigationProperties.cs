namespace Zaltavan.School.Salaries;

public class PayStructurePayUnitWithNavigationProperties
{
    public PayStructurePayUnit PayStructurePayUnit { get; set; }

    public PayUnit PayUnit { get; set; }

    // Read by the payStructureId filter only; no projection sets it.
    public PayStructure PayStructure { get; set; }
}
