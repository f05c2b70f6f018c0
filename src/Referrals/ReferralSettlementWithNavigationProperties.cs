/*
 * Pairs a settlement with its referral in one joined result.
 */
namespace Zaltavan.School.Referrals;

public class ReferralSettlementWithNavigationProperties
{
    public ReferralSettlement ReferralSettlement { get; set; }

    public Referral Referral { get; set; }
}
