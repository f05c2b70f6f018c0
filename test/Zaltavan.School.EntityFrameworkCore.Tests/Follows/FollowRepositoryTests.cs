/*
 * Checks IFollowRepository's queries. The single and list forms pair each follow with its
 * follow-up way, status, student and app user, and a related id that matches no row leaves that
 * part null. The list and count queries accept a follow-up time range and one filter per related
 * id. Blank sorting falls back to a default order, and sorting on a joined name happens before
 * paging.
 */
using System;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.Students;
using Zaltavan.School.Users;

namespace Zaltavan.School.Follows;

public class FollowRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Follow_queries_answer_a_filter_with_related_rows()
    {
        var day = new DateTime(2024, 9, 1);
        var way = await AddAsync(new FollowUpWay { Name = "Call" });
        var user = await AddAsync(new AppUser());
        // FollowStatusId is a fresh Guid with no FollowStatus row, so the follow still comes back,
        // but its FollowStatus is null.
        var call = await AddAsync(new Follow { Record = "called", FollowUpTime = day, FollowUpWayId = way.Id, AppUserId = user.Id, FollowStatusId = Guid.NewGuid() });
        await AddAsync(new Follow { Record = "visited", FollowUpTime = day.AddDays(1) });
        var repository = GetRequiredService<IFollowRepository>();

        var found = await repository.GetWithNavigationPropertiesAsync(call.Id);
        Assert.Equal(("called", "Call", user.Id), (found.Follow.Record, found.FollowUpWay.Name, found.AppUser.Id));
        Assert.Null(found.FollowStatus);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));

        // Min and max are the same day, so the range keeps the first follow and drops the one a
        // day later, which shows that both ends are inclusive.
        Assert.Equal("Call", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(followUpTimeMin: day, followUpTimeMax: day)).FollowUpWay.Name);
        Assert.Equal(call.Id, Assert.Single(await repository.GetListAsync(followUpTimeMin: day, followUpTimeMax: day)).Id);
        Assert.Equal(1, await repository.GetCountAsync(followUpTimeMin: day, followUpTimeMax: day));
    }

    [Fact]
    public async Task Follow_list_narrows_by_each_related_id_and_sorts_through_one_before_paging()
    {
        var way = await AddAsync(new FollowUpWay { Name = "Call" });
        var status = await AddAsync(new FollowStatus { Name = "Open" });
        var ann = await AddAsync(new Student { Name = "Ann" });
        var bob = await AddAsync(new Student { Name = "Bob" });
        var user = await AddAsync(new AppUser());
        await AddAsync(new Follow { Record = "a", FollowUpWayId = way.Id, FollowStatusId = status.Id, StudentId = ann.Id, AppUserId = user.Id });
        await AddAsync(new Follow { Record = "b", StudentId = bob.Id });
        await AddAsync(new Follow { Record = "c" });
        var repository = GetRequiredService<IFollowRepository>();

        Assert.Equal(1, await repository.GetCountAsync(followUpWayId: way.Id));
        Assert.Equal(1, await repository.GetCountAsync(followStatusId: status.Id));
        Assert.Equal(1, await repository.GetCountAsync(studentId: ann.Id));
        Assert.Equal(1, await repository.GetCountAsync(appUserId: user.Id));
        // Guid.Empty for every id counts as no filter, so all three follows are counted.
        Assert.Equal(3, await repository.GetCountAsync(followUpWayId: Guid.Empty, followStatusId: Guid.Empty, studentId: Guid.Empty, appUserId: Guid.Empty));
        Assert.Equal("b", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(studentId: bob.Id)).Follow.Record);
        // Student name descending puts Bob's follow first, Ann's second and the follow with no
        // student last, so skipping one and taking one leaves a.
        Assert.Equal("a", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(sorting: "Student.Name desc", skipCount: 1, maxResultCount: 1)).Follow.Record);
        // A whitespace sorting string is treated like no sorting, and the default order puts b
        // second, as GetListAsync also does below.
        Assert.Equal("b", (await repository.GetListWithNavigationPropertiesAsync(sorting: " "))[1].Follow.Record);
        Assert.Equal("b", Assert.Single(await repository.GetListAsync(skipCount: 1, maxResultCount: 1)).Record);
    }
}
