/*
 * Kinds of point history entries: Earned 0, Redeemed 1, Expired 2.
 */
namespace Zaltavan.School.RewardPoints;

public enum RewardPointType
{
    Earned,
    Redeemed,
    Expired
}
