/*
 * Pairs a leave-school record with its Student in one query result.
 */
using Zaltavan.School.Students;

namespace Zaltavan.School.Approvals;

public class LeaveSchoolWithNavigationProperties
{
    public LeaveSchool LeaveSchool { get; set; }

    public Student Student { get; set; }
}
