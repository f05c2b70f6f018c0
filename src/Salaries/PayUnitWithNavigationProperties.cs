/*
 * Bundles a PayUnit with its PayUnitCategory for combined query results.
 */
namespace Zaltavan.School.Salaries;

public class PayUnitWithNavigationProperties
{
    public PayUnit PayUnit { get; set; }

    public PayUnitCategory PayUnitCategory { get; set; }
}
