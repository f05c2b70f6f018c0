/*
 * Approval kinds numbered from zero, so an unset ApprovalType field reads as Leave.
 */
namespace Zaltavan.School.Approvals;

public enum ApprovalType
{
    Leave,
    LeaveSchool,
    Other
}
