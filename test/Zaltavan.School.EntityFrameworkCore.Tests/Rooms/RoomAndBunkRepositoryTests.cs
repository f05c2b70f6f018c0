/*
 * Tests the room and bunk repositories on rows added through AddAsync and read back through the
 * repository interfaces from the test scope. Room lookups are expected to carry their building,
 * and bunk lookups their room. A lookup returns a null navigation when the foreign key is unset,
 * and a null result for an unknown id. Further tests check related-id filters, blank filters that
 * add no condition, inclusive numeric and check-in time ranges, and that default or given sorting
 * is applied before skip and take.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.BuildingSchools;
using Zaltavan.School.Buildings;
using Zaltavan.School.Bunks;

namespace Zaltavan.School.Rooms;

public class RoomAndBunkRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Room_queries_filter_on_state_and_carry_the_building()
    {
        var repository = GetRequiredService<IRoomRepository>();
        var building = await AddAsync(new Building { Name = "North" });
        var inUse = await AddAsync(new Room { Name = "R1", State = RoomStatus.InUse, BuildingId = building.Id });
        // R2 has no building, and its lookup below must still return the room, with a null
        // Building.
        var loose = await AddAsync(new Room { Name = "R2" });

        var found = await repository.GetWithNavigationPropertiesAsync(inUse.Id);
        Assert.Equal((inUse.Id, building.Id), (found.Room.Id, found.Building.Id));
        Assert.Null((await repository.GetWithNavigationPropertiesAsync(loose.Id)).Building);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // R2's state stays at its default, which the test expects not to match InUse.
        Assert.Equal(inUse.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(state: RoomStatus.InUse)).Room.Id);
        Assert.Equal(inUse.Id, Assert.Single(await repository.GetListAsync(state: RoomStatus.InUse)).Id);
        Assert.Equal(1, await repository.GetCountAsync(state: RoomStatus.InUse));
    }

    [Fact]
    public async Task Bunk_queries_filter_on_name_and_carry_the_room()
    {
        var repository = GetRequiredService<IBunkRepository>();
        var room = await AddAsync(new Room { Name = "R1" });
        var upper = await AddAsync(new Bunk { Name = "upper", RoomId = room.Id });
        await AddAsync(new Bunk { Name = "lower", RoomId = room.Id });

        var found = await repository.GetWithNavigationPropertiesAsync(upper.Id);
        Assert.Equal((upper.Id, room.Id), (found.Bunk.Id, found.Room.Id));
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // "up" matches upper and not lower.
        Assert.Equal(upper.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(name: "up")).Bunk.Id);
        Assert.Equal(upper.Id, Assert.Single(await repository.GetListAsync(name: "up")).Id);
        Assert.Equal(1, await repository.GetCountAsync(name: "up"));
    }

    [Fact]
    public async Task Related_id_filters_keep_that_id_and_blank_text_or_guid_empty_keep_all()
    {
        var north = await AddAsync(new Building { Name = "North" });
        var northRoom = await AddAsync(new Room { Name = "R1", BuildingId = north.Id });
        var otherRoom = await AddAsync(new Room { Name = "R2" });
        var rooms = GetRequiredService<IRoomRepository>();
        Assert.Equal(northRoom.Id, Assert.Single(await rooms.GetListWithNavigationPropertiesAsync(buildingId: north.Id)).Room.Id);
        // Whitespace text, an empty name and Guid.Empty add no condition, so both rooms count, R2
        // included though it has no building.
        Assert.Equal(2, await rooms.GetCountAsync(filterText: " ", name: "", buildingId: Guid.Empty));

        var bunk = await AddAsync(new Bunk { Name = "b1", RoomId = northRoom.Id });
        await AddAsync(new Bunk { Name = "b2", RoomId = otherRoom.Id });
        var bunks = GetRequiredService<IBunkRepository>();
        Assert.Equal(bunk.Id, Assert.Single(await bunks.GetListWithNavigationPropertiesAsync(roomId: northRoom.Id)).Bunk.Id);
        Assert.Equal(2, await bunks.GetCountAsync(filterText: " ", roomId: Guid.Empty));
    }

    [Fact]
    public async Task Ranges_keep_both_ends()
    {
        var room = await AddAsync(new Room { Name = "R" });
        foreach (var value in new[] { 1, 2, 3 })
        {
            // F1 to F3 get floor and capacity 1 to 3, and B1 to B3 check in at the same hour on
            // days 1 to 3. Room R leaves Floor and Capacity unset, and the ranges below are
            // expected to leave it out.
            await AddAsync(new Room { Name = "F" + value, Floor = value, Capacity = value });
            await AddAsync(new Bunk { Name = "B" + value, RoomId = room.Id, CheckinTime = new DateTime(2024, 9, value, 9, 0, 0) });
        }

        var rooms = GetRequiredService<IRoomRepository>();
        Assert.Equal(new[] { "F1", "F2" }, (await rooms.GetListAsync(floorMin: 1, floorMax: 2)).Select(r => r.Name));
        // Capacities 2 and 3 both count, so the upper bound is inclusive.
        Assert.Equal(2, await rooms.GetCountAsync(capacityMin: 2, capacityMax: 3));
        var bunks = GetRequiredService<IBunkRepository>();
        // The bounds equal B2's and B3's exact check-in times, and both rows are kept.
        Assert.Equal(new[] { "B2", "B3" }, (await bunks.GetListAsync(checkinTimeMin: new DateTime(2024, 9, 2, 9, 0, 0), checkinTimeMax: new DateTime(2024, 9, 3, 9, 0, 0))).Select(b => b.Name));
        Assert.Equal(2, await bunks.GetCountAsync(checkinTimeMin: new DateTime(2024, 9, 1, 9, 0, 0), checkinTimeMax: new DateTime(2024, 9, 2, 9, 0, 0)));
    }

    [Fact]
    public async Task Sorting_defaults_when_blank_reaches_the_room_and_pages_after_sorting()
    {
        // Bunk names and room names run in different orders: b2 sits in Rc, b3 in Ra and b1 in Rb.
        foreach (var (bunkName, roomName) in new[] { ("b2", "Rc"), ("b3", "Ra"), ("b1", "Rb") })
        {
            var room = await AddAsync(new Room { Name = roomName });
            await AddAsync(new Bunk { Name = bunkName, RoomId = room.Id });
        }

        var bunks = GetRequiredService<IBunkRepository>();
        // Whitespace sorting is expected to fall back to bunk name rather than the insertion order
        // b2, b3, b1.
        Assert.Equal(new[] { "b1", "b2", "b3" }, (await bunks.GetListWithNavigationPropertiesAsync(sorting: " ")).Select(e => e.Bunk.Name));
        Assert.Equal(new[] { "b1", "b2", "b3" }, (await bunks.GetListAsync()).Select(e => e.Name));
        // Room name descending gives Rc, Rb, Ra, and skipping one leaves Rb, which is b1's room.
        Assert.Equal("Rb", Assert.Single(await bunks.GetListWithNavigationPropertiesAsync(sorting: "Room.Name desc", skipCount: 1, maxResultCount: 1)).Room.Name);
        // Name descending gives b3, b2, b1, so the second row is b2.
        Assert.Equal("b2", Assert.Single(await bunks.GetListAsync(sorting: "Name desc", skipCount: 1, maxResultCount: 1)).Name);
        var rooms = GetRequiredService<IRoomRepository>();
        // Rooms were inserted as Rc, Ra, Rb, and with no sorting they come back by name.
        Assert.Equal(new[] { "Ra", "Rb", "Rc" }, (await rooms.GetListWithNavigationPropertiesAsync()).Select(e => e.Room.Name));
    }
}
