/*
 * Pairs an Approver with an AppUser in one query result.
 */
using Zaltavan.School.Users;

namespace Zaltavan.School.Approvals;

public class ApproverWithNavigationProperties
{
    public Approver Approver { get; set; }

    public AppUser AppUser { get; set; }
}
