/*
 * Stages of Student.ProcessState; Pending is zero, so an unset value reads Pending.
 */
namespace Zaltavan.School.Students;

public enum StudentProcessStatus
{
    Pending,
    InProgress,
    Completed
}
