/*
 * Builds the default sort clause for approval records: false gives "Record asc" and true gives
 * "ApprovalRecord.Record asc".
 */
namespace Zaltavan.School.Approvals;

public static class ApprovalRecordConsts
{
    private const string DefaultSorting = "{0}Record asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "ApprovalRecord." : string.Empty);
    }
}
