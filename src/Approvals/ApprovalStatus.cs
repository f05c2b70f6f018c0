/*
 * Approval states numbered from zero, so an unset ApprovalStatus field reads as Pending.
 */
namespace Zaltavan.School.Approvals;

public enum ApprovalStatus
{
    Pending,
    Approved,
    Rejected
}
