/*
 * Builds default sort strings: true gives "ReferralSettlement.SettlementNumber asc" and false
 * gives "SettlementNumber asc".
 */
namespace Zaltavan.School.Referrals;

public static class ReferralSettlementConsts
{
    private const string DefaultSorting = "{0}SettlementNumber asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "ReferralSettlement." : string.Empty);
    }
}
