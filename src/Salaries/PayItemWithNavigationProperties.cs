/*
 * Bundles a PayItem with its Salary and PayUnit for combined query results.
 */
namespace Zaltavan.School.Salaries;

public class PayItemWithNavigationProperties
{
    public PayItem PayItem { get; set; }

    public Salary Salary { get; set; }

    public PayUnit PayUnit { get; set; }
}
