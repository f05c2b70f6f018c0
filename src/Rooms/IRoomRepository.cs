/*
 * Declares queries over rooms. Filters cover name, description, floor and capacity ranges, status,
 * usage type and oUId. Rooms can be fetched singly or paged with related data, listed bare, or
 * counted with the joined search's filters.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Zaltavan.School.BuildingSchools;

namespace Zaltavan.School.Rooms;

public interface IRoomRepository : IRepository<Room, Guid>
{
    Task<RoomWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Every filter defaults to null and paging to int.MaxValue rows from offset 0. buildingId is
    /// accepted here and in GetCountAsync but not in GetListAsync.
    /// </summary>
    Task<List<RoomWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Same criteria as the joined search except buildingId, returning plain Room entities.
    /// </summary>
    Task<List<Room>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Mirrors the joined search's filters without sorting or paging, so page results and totals
    /// agree.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
