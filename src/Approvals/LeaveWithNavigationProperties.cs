/*
 * Wraps a Leave alone and carries no related entity beside it.
 */
namespace Zaltavan.School.Approvals;

public class LeaveWithNavigationProperties
{
    public Leave Leave { get; set; }
}
