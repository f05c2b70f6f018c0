/*
 * Pairs a settlement note with its parent settlement in one joined query result.
 */
namespace Zaltavan.School.Referrals;

public class ReferralSettlementNoteWithNavigationProperties
{
    public ReferralSettlementNote ReferralSettlementNote { get; set; }

    public ReferralSettlement ReferralSettlement { get; set; }
}
