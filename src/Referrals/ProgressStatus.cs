/*
 * Progress states for Referral.ProgressState, numbered NotStarted 0, InProgress 1, Completed 2 by
 * C# defaults.
 */
namespace Zaltavan.School.Referrals;

public enum ProgressStatus
{
    NotStarted,
    InProgress,
    Completed
}
