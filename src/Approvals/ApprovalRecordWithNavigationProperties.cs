/*
 * Pairs an approval record with its Approver in one query result.
 */
namespace Zaltavan.School.Approvals;

public class ApprovalRecordWithNavigationProperties
{
    public ApprovalRecord ApprovalRecord { get; set; }

    public Approver Approver { get; set; }
}
