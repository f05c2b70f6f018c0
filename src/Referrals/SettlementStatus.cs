/*
 * Settlement states for Referral.SettlementState: Unsettled 0, Settled 1, Cancelled 2.
 */
namespace Zaltavan.School.Referrals;

public enum SettlementStatus
{
    Unsettled,
    Settled,
    Cancelled
}
