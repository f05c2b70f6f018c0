/*
 * Builds the default sort clause for approvers by ApprovalType ascending: true yields
 * "Approver.ApprovalType asc" and false drops the prefix.
 */
namespace Zaltavan.School.Approvals;

public static class ApproverConsts
{
    private const string DefaultSorting = "{0}ApprovalType asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "Approver." : string.Empty);
    }
}
