/*
 * Builds default sort strings: true gives "Referral.KeyResult asc" and false gives "KeyResult
 * asc".
 */
namespace Zaltavan.School.Referrals;

public static class ReferralConsts
{
    private const string DefaultSorting = "{0}KeyResult asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "Referral." : string.Empty);
    }
}
