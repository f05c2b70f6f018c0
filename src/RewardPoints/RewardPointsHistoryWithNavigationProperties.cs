/*
 * Wraps a single history entry; it carries no related entities beside it.
 */
namespace Zaltavan.School.RewardPoints;

public class RewardPointsHistoryWithNavigationProperties
{
    public RewardPointsHistory RewardPointsHistory { get; set; }
}
