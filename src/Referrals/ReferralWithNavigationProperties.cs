/*
 * Carries a referral together with its student and category as one joined query result.
 */
using Zaltavan.School.Students;

namespace Zaltavan.School.Referrals;

public class ReferralWithNavigationProperties
{
    public Referral Referral { get; set; }

    public Student Student { get; set; }

    public ReferralCategory ReferralCategory { get; set; }
}
