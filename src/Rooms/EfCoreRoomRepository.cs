/*
 * Reads rooms from the school database, either as plain Room entities or as rooms paired with
 * their building through a left join. Each list method builds a query, narrows it with the
 * matching ApplyFilter overload, orders it by a dynamic sort string or a default from RoomConsts,
 * then pages it. All filters are optional and combine with AND. A null or whitespace text, or an
 * absent bound, leaves the query unchanged. The count method filters the joined query, so its
 * total agrees with the joined list for the same arguments.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Dynamic.Core;
using Zaltavan.School.Buildings;
using Zaltavan.School.BuildingSchools;
using Zaltavan.School.EntityFrameworkCore;
namespace Zaltavan.School.Rooms;
public class EfCoreRoomRepository
: EfCoreRepository<SchoolDbContext, Room, Guid>,
IRoomRepository
{
/// <summary>
/// The context provider goes to the ABP base class, which supplies the DbSet and DbContext used by
/// every query here.
/// </summary>
public EfCoreRoomRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
: base(dbContextProvider)
{

}

public async Task<RoomWithNavigationProperties> GetWithNavigationPropertiesAsync(
    Guid id,
    CancellationToken cancellationToken = default)
{
    // Filters the joined query on the room id so the building is loaded in the same round trip;
    // FirstOrDefaultAsync yields null rather than throwing when no room has this id.
    return await (await GetQueryForNavigationPropertiesAsync()).FirstOrDefaultAsync(e => e.Room.Id == id, GetCancellationToken(cancellationToken));
}

public async Task<List<RoomWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
    string filterText = null, 
    string name = null,
    string description = null,
    int? floorMin = null,
    int? floorMax = null,
    int? capacityMin = null,
    int? capacityMax = null,
    RoomStatus? state = null,
    RoomUsageType? usageType = null,
    Guid? oUId = null,
    Guid? buildingId = null,
    string sorting = null,
    int maxResultCount = int.MaxValue,
    int skipCount = 0,
    CancellationToken cancellationToken = default)
{
    var query = await GetQueryForNavigationPropertiesAsync();
    query = ApplyFilter(query, filterText, name, description, floorMin, floorMax, capacityMin, capacityMax, state, usageType, oUId, buildingId);

    // The sort string is parsed at runtime by System.Linq.Dynamic.Core. When it is blank, the
    // joined query asks RoomConsts for the default with true, and the plain query in GetListAsync
    // passes false.
    query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? RoomConsts.GetDefaultSorting(true) : sorting);

    // PageBy skips skipCount rows and takes maxResultCount; with the defaults of 0 and
    // int.MaxValue, every matching row is returned.
    return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
}

protected virtual async Task<IQueryable<RoomWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
{
    // DefaultIfEmpty makes this a left join, so a room whose BuildingId matches no building is
    // still returned with Building set to null.
    return from room in (await GetDbSetAsync())
        join building in (await GetDbContextAsync()).Buildings on room.BuildingId equals building.Id into buildings
        from building in buildings.DefaultIfEmpty()
        select new RoomWithNavigationProperties
        {
            Room = room,
            Building = building
        };
}

protected virtual IQueryable<RoomWithNavigationProperties> ApplyFilter(
    IQueryable<RoomWithNavigationProperties> query,
    string filterText,
    string name = null,
    string description = null,
    int? floorMin = null,
    int? floorMax = null,
    int? capacityMin = null,
    int? capacityMax = null,
    RoomStatus? state = null,
    RoomUsageType? usageType = null,
    Guid? oUId = null,
    Guid? buildingId = null)
{
    // Each WhereIf adds its predicate only when its condition holds. filterText matches a
    // substring of either name or description, and range bounds are inclusive: floorMin 2 with
    // floorMax 4 keeps floors 2, 3 and 4. A buildingId of Guid.Empty is ignored like null; when
    // set, it also drops rooms that have no joined building.
    return query
        .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Room.Name.Contains(filterText) || e.Room.Description.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Room.Name.Contains(name))
            .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Room.Description.Contains(description))
            .WhereIf(floorMin.HasValue, e => e.Room.Floor >= floorMin!.Value)
            .WhereIf(floorMax.HasValue, e => e.Room.Floor <= floorMax!.Value)
            .WhereIf(capacityMin.HasValue, e => e.Room.Capacity >= capacityMin!.Value)
            .WhereIf(capacityMax.HasValue, e => e.Room.Capacity <= capacityMax!.Value)
            .WhereIf(state.HasValue, e => e.Room.State == state)
            .WhereIf(usageType.HasValue, e => e.Room.UsageType == usageType)
            .WhereIf(oUId != null, e => e.Room.OUId == oUId)
            .WhereIf(buildingId != null && buildingId != Guid.Empty, e => e.Building != null && e.Building.Id == buildingId);
}

/// <summary>
/// Returns bare Room entities without building data, and takes no buildingId, so it cannot narrow
/// by building.
/// </summary>
public async Task<List<Room>> GetListAsync(
string filterText = null,
string name = null,
string description = null,
int? floorMin = null,
int? floorMax = null,
int? capacityMin = null,
int? capacityMax = null,
RoomStatus? state = null,
RoomUsageType? usageType = null,
Guid? oUId = null,
string sorting = null,
int maxResultCount = int.MaxValue,
int skipCount = 0,
CancellationToken cancellationToken = default)
{
    var query = await GetQueryableAsync();
	query = ApplyFilter(query, filterText, name, description, floorMin, floorMax, capacityMin, capacityMax, state, usageType, oUId);

	query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? RoomConsts.GetDefaultSorting(false) : sorting);

	return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
}

public async Task<long> GetCountAsync(
string filterText = null,
string name = null,
string description = null,
int? floorMin = null,
int? floorMax = null,
int? capacityMin = null,
int? capacityMax = null,
RoomStatus? state = null,
RoomUsageType? usageType = null,
Guid? oUId = null,
Guid? buildingId = null,
CancellationToken cancellationToken = default)
{
    // Counting over the joined query is what lets the buildingId filter apply; without it, the
    // left join keeps one row per room.
    var query = await GetQueryForNavigationPropertiesAsync();

    query = ApplyFilter(query, filterText, name, description, floorMin, floorMax, capacityMin, capacityMax, state, usageType, oUId, buildingId);

	return await query.LongCountAsync(GetCancellationToken(cancellationToken));
}

/// <summary>
/// Applies the same rules as the joined overload directly to Room columns, minus the building
/// filter; state and usage type are compared only when a value is supplied.
/// </summary>
protected virtual IQueryable<Room> ApplyFilter(
IQueryable<Room> query,
string filterText,
string name = null,
string description = null,
int? floorMin = null,
int? floorMax = null,
int? capacityMin = null,
int? capacityMax = null,
RoomStatus? state = null,
RoomUsageType? usageType = null,
Guid? oUId = null)
{
    return query
		.WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Name.Contains(filterText) || e.Description.Contains(filterText))
			.WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name))
			.WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Description.Contains(description))
			.WhereIf(floorMin.HasValue, e => e.Floor >= floorMin!.Value)
			.WhereIf(floorMax.HasValue, e => e.Floor <= floorMax!.Value)
			.WhereIf(capacityMin.HasValue, e => e.Capacity >= capacityMin!.Value)
			.WhereIf(capacityMax.HasValue, e => e.Capacity <= capacityMax!.Value)
			.WhereIf(state.HasValue, e => e.State == state)
			.WhereIf(usageType.HasValue, e => e.UsageType == usageType)
			.WhereIf(oUId != null, e => e.OUId == oUId);
}
}
