/*
 * Referral kinds, shared by Referral and ReferralCategory: Student 0, Parent 1, Staff 2, Other 3.
 */
namespace Zaltavan.School.Referrals;

public enum ReferralType
{
    Student,
    Parent,
    Staff,
    Other
}
