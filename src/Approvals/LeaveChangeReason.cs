/*
 * Reasons for a leave change, numbered from zero, so an unset field reads as Extended.
 */
namespace Zaltavan.School.Approvals;

public enum LeaveChangeReason
{
    Extended,
    Shortened,
    Cancelled,
    Other
}
