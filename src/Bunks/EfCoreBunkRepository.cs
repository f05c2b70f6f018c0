/*
 * Reads bunk records from the EF Core school database, either as plain entities or paired with
 * their room through a left join. Each list or count method builds a query, narrows it with one of
 * the two ApplyFilter overloads, then sorts and pages it or counts it. Both overloads share the
 * same text, id, state and time conditions, and only the room-joined one can also filter by room.
 * The database is queried only at the final async call (FirstOrDefaultAsync, ToListAsync or
 * LongCountAsync).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.Rooms;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Bunks;

/// <summary>
/// Bunk repository keyed by Guid; the inherited EfCoreRepository supplies the DbSet, the DbContext
/// and the plain queryable used below.
/// </summary>
public class EfCoreBunkRepository
    : EfCoreRepository<SchoolDbContext, Bunk, Guid>,
        IBunkRepository
{
    public EfCoreBunkRepository(
        IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    /// <summary>
    /// Looks up one bunk by id through the room-joined query, so the room comes back alongside it;
    /// the result is null when no bunk has that id.
    /// </summary>
    public async Task<BunkWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default)
    {
        return await (await GetQueryForNavigationPropertiesAsync())
            .FirstOrDefaultAsync(e => e.Bunk.Id == id,
                GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Lists bunks together with their rooms. Unlike GetListAsync it also accepts a room filter,
    /// and its filters match those of GetCountAsync, so the count can be used as the total for
    /// these pages.
    /// </summary>
    public async Task<List<BunkWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string filterText = null,
        string number = null,
        string name = null,
        string description = null,
        Guid? userId = null,
        Guid? studentId = null,
        Guid? staffId = null,
        BunkStatus? state = null,
        DateTime? checkinTimeMin = null,
        DateTime? checkinTimeMax = null,
        DateTime? checkoutTimeMin = null,
        DateTime? checkoutTimeMax = null,
        Guid? roomId = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, number, name, description, userId, studentId, staffId, state, checkinTimeMin, checkinTimeMax, checkoutTimeMin, checkoutTimeMax, roomId);
        // With no sorting text given, the default comes from BunkConsts with true, for the
        // room-joined shape; a supplied string is parsed by Dynamic LINQ and must name members of
        // BunkWithNavigationProperties.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? BunkConsts.GetDefaultSorting(true) : sorting);
        // PageBy skips and then takes, so skipCount 20 with maxResultCount 10 returns rows 21 to
        // 30 of the sorted result.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Left join: the into/DefaultIfEmpty pair keeps bunks that have no matching room, and their
    /// Room is then null.
    /// </summary>
    protected virtual async Task<IQueryable<BunkWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        return from bunk in (await GetDbSetAsync())
               join room in (await GetDbContextAsync()).Rooms on bunk.RoomId equals room.Id into rooms
               from room in rooms.DefaultIfEmpty()
        select new BunkWithNavigationProperties
        {
            Bunk = bunk,
            Room = room
        };
    }

    /// <summary>
    /// Each WhereIf adds its condition only when its argument is set, and all active conditions
    /// must hold together. Strings that are null or whitespace are ignored, and the time bounds are
    /// inclusive at both ends.
    /// </summary>
    protected virtual IQueryable<BunkWithNavigationProperties> ApplyFilter(
        IQueryable<BunkWithNavigationProperties> query,
        string filterText,
        string number = null,
        string name = null,
        string description = null,
        Guid? userId = null,
        Guid? studentId = null,
        Guid? staffId = null,
        BunkStatus? state = null,
        DateTime? checkinTimeMin = null,
        DateTime? checkinTimeMax = null,
        DateTime? checkoutTimeMin = null,
        DateTime? checkoutTimeMax = null,
        Guid? roomId = null)
    {
        // filterText is a single search term that matches when any one of Number, Name or
        // Description contains it, e.g. "A1" matches a bunk named "Block A1".
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Bunk.Number.Contains(filterText) || e.Bunk.Name.Contains(filterText) || e.Bunk.Description.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(number), e => e.Bunk.Number.Contains(number))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Bunk.Name.Contains(name))
            .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Bunk.Description.Contains(description))
            .WhereIf(userId.HasValue, e => e.Bunk.UserId == userId)
            .WhereIf(studentId.HasValue, e => e.Bunk.StudentId == studentId)
            .WhereIf(staffId.HasValue, e => e.Bunk.StaffId == staffId)
            .WhereIf(state.HasValue, e => e.Bunk.State == state)
            .WhereIf(checkinTimeMin.HasValue, e => e.Bunk.CheckinTime >= checkinTimeMin.Value)
            .WhereIf(checkinTimeMax.HasValue, e => e.Bunk.CheckinTime <= checkinTimeMax.Value)
            .WhereIf(checkoutTimeMin.HasValue, e => e.Bunk.CheckoutTime >= checkoutTimeMin.Value)
            .WhereIf(checkoutTimeMax.HasValue, e => e.Bunk.CheckoutTime <= checkoutTimeMax.Value)
            .WhereIf(roomId != null && roomId != Guid.Empty, e => e.Room != null && e.Room.Id == roomId);
    }

    /// <summary>
    /// Returns bare Bunk entities without the join, so it has no room filter.
    /// </summary>
    public async Task<List<Bunk>> GetListAsync(
        string filterText = null,
        string number = null,
        string name = null,
        string description = null,
        Guid? userId = null,
        Guid? studentId = null,
        Guid? staffId = null,
        BunkStatus? state = null,
        DateTime? checkinTimeMin = null,
        DateTime? checkinTimeMax = null,
        DateTime? checkoutTimeMin = null,
        DateTime? checkoutTimeMax = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = ApplyFilter((await GetQueryableAsync()), filterText, number, name, description, userId, studentId, staffId, state, checkinTimeMin, checkinTimeMax, checkoutTimeMin, checkoutTimeMax);
        // Called with false because this query is over Bunk itself rather than the joined shape.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? BunkConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Counts with the joined query and the room filter, exactly as
    /// GetListWithNavigationPropertiesAsync filters, but with no sorting or paging.
    /// </summary>
    public async Task<long> GetCountAsync(
        string filterText = null,
        string number = null,
        string name = null,
        string description = null,
        Guid? userId = null,
        Guid? studentId = null,
        Guid? staffId = null,
        BunkStatus? state = null,
        DateTime? checkinTimeMin = null,
        DateTime? checkinTimeMax = null,
        DateTime? checkoutTimeMin = null,
        DateTime? checkoutTimeMax = null,
        Guid? roomId = null,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, number, name, description, userId, studentId, staffId, state, checkinTimeMin, checkinTimeMax, checkoutTimeMin, checkoutTimeMax, roomId);
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Same conditions as the room-joined overload, applied directly to Bunk properties, with no
    /// room condition.
    /// </summary>
    protected virtual IQueryable<Bunk> ApplyFilter(
        IQueryable<Bunk> query,
        string filterText,
        string number = null,
        string name = null,
        string description = null,
        Guid? userId = null,
        Guid? studentId = null,
        Guid? staffId = null,
        BunkStatus? state = null,
        DateTime? checkinTimeMin = null,
        DateTime? checkinTimeMax = null,
        DateTime? checkoutTimeMin = null,
        DateTime? checkoutTimeMax = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Number.Contains(filterText) || e.Name.Contains(filterText) || e.Description.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(number), e => e.Number.Contains(number))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name))
            .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Description.Contains(description))
            .WhereIf(userId.HasValue, e => e.UserId == userId)
            .WhereIf(studentId.HasValue, e => e.StudentId == studentId)
            .WhereIf(staffId.HasValue, e => e.StaffId == staffId)
            .WhereIf(state.HasValue, e => e.State == state)
            .WhereIf(checkinTimeMin.HasValue, e => e.CheckinTime >= checkinTimeMin.Value)
            .WhereIf(checkinTimeMax.HasValue, e => e.CheckinTime <= checkinTimeMax.Value)
            .WhereIf(checkoutTimeMin.HasValue, e => e.CheckoutTime >= checkoutTimeMin.Value)
            .WhereIf(checkoutTimeMax.HasValue, e => e.CheckoutTime <= checkoutTimeMax.Value);
    }
}
