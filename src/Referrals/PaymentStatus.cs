/*
 * Payment states for ReferralSettlement.PaymentState; unassigned C# members number Pending 0, Paid
 * 1, Refunded 2.
 */
namespace Zaltavan.School.Referrals;

public enum PaymentStatus
{
    Pending,
    Paid,
    Refunded
}
