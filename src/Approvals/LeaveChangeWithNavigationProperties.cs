/*
 * Pairs a leave change with its Leave in one query result.
 */
namespace Zaltavan.School.Approvals;

public class LeaveChangeWithNavigationProperties
{
    public LeaveChange LeaveChange { get; set; }

    public Leave Leave { get; set; }
}
