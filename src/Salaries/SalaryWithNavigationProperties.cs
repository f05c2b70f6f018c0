using Zaltavan.School.Staffs;

namespace Zaltavan.School.Salaries;

public class SalaryWithNavigationProperties
{
    public Salary Salary { get; set; }

    public Staff Staff { get; set; }

    // Read by the payStructureId filter only; no projection sets it.
    public PayStructure PayStructure { get; set; }
}
