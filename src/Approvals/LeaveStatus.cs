/*
 * Leave states numbered from zero, so an unset field reads as Pending.
 */
namespace Zaltavan.School.Approvals;

public enum LeaveStatus
{
    Pending,
    OnLeave,
    Returned,
    Cancelled
}
