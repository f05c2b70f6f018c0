/*
 * Builds default sort strings: true gives "ReferralSettlementNote.Note asc" and false gives "Note
 * asc".
 */
namespace Zaltavan.School.Referrals;

public static class ReferralSettlementNoteConsts
{
    private const string DefaultSorting = "{0}Note asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "ReferralSettlementNote." : string.Empty);
    }
}
