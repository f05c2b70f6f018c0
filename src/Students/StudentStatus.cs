/*
 * Values of Student.State; Enrolled is zero, the value an unset State holds.
 */
namespace Zaltavan.School.Students;

public enum StudentStatus
{
    Enrolled,
    Suspended,
    Graduated,
    Withdrawn
}
