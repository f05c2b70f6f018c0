/*
 * Builds default sort strings: true gives "RewardPointsHistory.Points asc" and false gives "Points
 * asc".
 */
namespace Zaltavan.School.RewardPoints;

public static class RewardPointsHistoryConsts
{
    private const string DefaultSorting = "{0}Points asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "RewardPointsHistory." : string.Empty);
    }
}
