/*
 * Leave-school kinds numbered from zero, so an unset field reads as Temporary.
 */
namespace Zaltavan.School.Approvals;

public enum LeaveSchoolType
{
    Temporary,
    Permanent,
    Other
}
