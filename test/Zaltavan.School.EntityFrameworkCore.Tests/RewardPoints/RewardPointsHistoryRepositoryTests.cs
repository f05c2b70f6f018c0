/*
 * Checks the reward points history repository on rows saved straight through DbContext, asking its
 * lookup, list, navigation list and count one filter at a time. The first test covers the type and
 * user filters, and expects blank text and an empty user id to keep every row. The second covers
 * inclusive point and date ranges, the default order, and paging after sorting.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Zaltavan.School.RewardPoints;

public class RewardPointsHistoryRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Queries_filter_on_type_and_on_the_user()
    {
        var repository = GetRequiredService<IRewardPointsHistoryRepository>();
        var user = Guid.NewGuid();
        var redeemed = new RewardPointsHistory { RewardPointType = RewardPointType.Redeemed, AppUserId = user };
        // The Earned row has no user, so both the Redeemed filter and the user filter must drop
        // it.
        DbContext.AddRange(redeemed, new RewardPointsHistory { RewardPointType = RewardPointType.Earned });
        await DbContext.SaveChangesAsync();

        Assert.Equal(redeemed.Id, (await repository.GetWithNavigationPropertiesAsync(redeemed.Id)).RewardPointsHistory.Id);
        // An id with no row is expected to give null rather than throw.
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(redeemed.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(rewardPointType: RewardPointType.Redeemed)).RewardPointsHistory.Id);
        Assert.Equal(redeemed.Id, Assert.Single(await repository.GetListAsync(rewardPointType: RewardPointType.Redeemed)).Id);
        Assert.Equal(1, await repository.GetCountAsync(rewardPointType: RewardPointType.Redeemed));
        Assert.Equal(redeemed.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(appUserId: user)).RewardPointsHistory.Id);
        // Whitespace text and Guid.Empty add no condition, so both rows count.
        Assert.Equal(2, await repository.GetCountAsync(filterText: " ", appUserId: Guid.Empty));
    }

    [Fact]
    public async Task Ranges_keep_both_ends_and_pages_follow_the_sorting()
    {
        foreach (var points in new[] { 20, 10, 30 })
        {
            // Integer division of points by 10 gives creation days 2, 1 and 3 of the same month
            // for points 20, 10 and 30.
            DbContext.Add(new RewardPointsHistory { Points = points, CreatedOnTime = new DateTime(2024, 5, points / 10) });
        }
        await DbContext.SaveChangesAsync();

        var repository = GetRequiredService<IRewardPointsHistoryRepository>();
        Assert.Equal(new[] { 10, 20 }, (await repository.GetListAsync(pointsMin: 10, pointsMax: 20)).Select(e => e.Points));
        // Days 2 and 3 belong to the 20 and 30 rows, and both bounds are kept, so the count is 2.
        Assert.Equal(2, await repository.GetCountAsync(createdOnTimeMin: new DateTime(2024, 5, 2), createdOnTimeMax: new DateTime(2024, 5, 3)));
        Assert.Equal(new[] { 10, 20, 30 }, (await repository.GetListWithNavigationPropertiesAsync(sorting: "")).Select(e => e.RewardPointsHistory.Points));
        // Points descending gives 30, 20, 10, and skipping one then taking one yields 20 only if
        // paging follows sorting.
        Assert.Equal(20, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(sorting: "RewardPointsHistory.Points desc", skipCount: 1, maxResultCount: 1)).RewardPointsHistory.Points);
    }
}
