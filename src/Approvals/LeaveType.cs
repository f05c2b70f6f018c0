/*
 * Leave kinds numbered from zero, so an unset field reads as Personal.
 */
namespace Zaltavan.School.Approvals;

public enum LeaveType
{
    Personal,
    Sick,
    Other
}
