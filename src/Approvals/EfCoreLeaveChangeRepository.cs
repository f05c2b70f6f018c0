/*
 * Reads LeaveChange records from the SchoolDbContext through ABP's EF Core repository base, either
 * alone or paired with the Leave each one points at. Two ApplyFilter overloads add the optional
 * conditions: one for joined rows and one for bare LeaveChange rows. The list methods filter, then
 * sort by the caller's text or a default from LeaveChangeConsts, then page. GetCountAsync filters
 * the joined query the same way as the joined list, so its total matches that list's rows before
 * paging.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zaltavan.School.Approvals;

public class EfCoreLeaveChangeRepository : EfCoreRepository<SchoolDbContext, LeaveChange, Guid>, ILeaveChangeRepository
{
    public EfCoreLeaveChangeRepository(IDbContextProvider<SchoolDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }

    public async Task<LeaveChangeWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default)
    {
        // FirstOrDefaultAsync yields null when no LeaveChange has this id.
        return await (await GetQueryForNavigationPropertiesAsync())
            .FirstOrDefaultAsync(e => e.LeaveChange.Id == id, GetCancellationToken(cancellationToken));
    }

    public async Task<List<LeaveChangeWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        LeaveStatus? leaveState = null,
        LeaveChangeReason? leaveChangeReason = null,
        DateTime? changeTimeMin = null,
        DateTime? changeTimeMax = null,
        Guid? leaveId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0, CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, leaveState, leaveChangeReason, changeTimeMin, changeTimeMax, leaveId);
        // This string OrderBy comes from System.Linq.Dynamic.Core and parses the sort text at
        // runtime, so any property path in it must exist on LeaveChangeWithNavigationProperties.
        // Blank or whitespace sorting falls back to GetDefaultSorting(true), the variant for the
        // joined shape.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? LeaveChangeConsts.GetDefaultSorting(true) : sorting);
        // PageBy skips, then takes: skipCount 20 with maxResultCount 10 returns rows 21 to 30 in
        // the chosen order. The default int.MaxValue keeps every row after the skip.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// The join, into and DefaultIfEmpty form a left outer join. A LeaveChange whose LeaveId
    /// matches no Leave is still returned, with Leave set to null.
    /// </summary>
    protected virtual async Task<IQueryable<LeaveChangeWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        return from leaveChange in (await GetQueryableAsync())
               join leave in (await GetDbContextAsync()).Leaves on leaveChange.LeaveId equals leave.Id into leaves
               from leave in leaves.DefaultIfEmpty()
               select new LeaveChangeWithNavigationProperties
               {
                   LeaveChange = leaveChange,
                   Leave = leave
               };
    }

    protected virtual IQueryable<LeaveChangeWithNavigationProperties> ApplyFilter(
        IQueryable<LeaveChangeWithNavigationProperties> query,
        string? filterText,
        LeaveStatus? leaveState = null,
        LeaveChangeReason? leaveChangeReason = null,
        DateTime? changeTimeMin = null,
        DateTime? changeTimeMax = null,
        Guid? leaveId = null)
    {
        // WhereIf adds each predicate only when its condition is true, so a null argument drops
        // that filter. Both time bounds are inclusive: min 09:00 and max 10:00 keep changes at
        // exactly 09:00 and 10:00. A null or Guid.Empty leaveId adds no leave filter. Any other
        // leaveId also drops rows whose Leave is null.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => true)
            .WhereIf(leaveState.HasValue, e => e.LeaveChange.LeaveState == leaveState)
            .WhereIf(leaveChangeReason.HasValue, e => e.LeaveChange.LeaveChangeReason == leaveChangeReason)
            .WhereIf(changeTimeMin.HasValue, e => e.LeaveChange.ChangeTime >= changeTimeMin!.Value)
            .WhereIf(changeTimeMax.HasValue, e => e.LeaveChange.ChangeTime <= changeTimeMax!.Value)
            .WhereIf(leaveId != null && leaveId != Guid.Empty, e => e.Leave != null && e.Leave.Id == leaveId);
    }

    /// <summary>
    /// This method takes no leaveId and queries bare entities, so it cannot narrow results by
    /// leave. Its default sort uses GetDefaultSorting(false).
    /// </summary>
    public async Task<List<LeaveChange>> GetListAsync(
        string? filterText = null,
        LeaveStatus? leaveState = null,
        LeaveChangeReason? leaveChangeReason = null,
        DateTime? changeTimeMin = null,
        DateTime? changeTimeMax = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // Because the query is IQueryable<LeaveChange>, the call resolves to the entity overload
        // of ApplyFilter.
        var query = ApplyFilter((await GetQueryableAsync()), filterText, leaveState, leaveChangeReason, changeTimeMin, changeTimeMax);
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? LeaveChangeConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    public async Task<long> GetCountAsync(
        string? filterText = null,
        LeaveStatus? leaveState = null,
        LeaveChangeReason? leaveChangeReason = null,
        DateTime? changeTimeMin = null,
        DateTime? changeTimeMax = null,
        Guid? leaveId = null,
        CancellationToken cancellationToken = default)
    {
        // Skipping sort and paging here leaves the count equal to the filtered joined row total.
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, leaveState, leaveChangeReason, changeTimeMin, changeTimeMax, leaveId);
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// This overload mirrors the joined one but reads fields directly on LeaveChange and has no
    /// leave condition.
    /// </summary>
    protected virtual IQueryable<LeaveChange> ApplyFilter(
        IQueryable<LeaveChange> query,
        string? filterText,
        LeaveStatus? leaveState = null,
        LeaveChangeReason? leaveChangeReason = null,
        DateTime? changeTimeMin = null,
        DateTime? changeTimeMax = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => true)
            .WhereIf(leaveState.HasValue, e => e.LeaveState == leaveState)
            .WhereIf(leaveChangeReason.HasValue, e => e.LeaveChangeReason == leaveChangeReason)
            .WhereIf(changeTimeMin.HasValue, e => e.ChangeTime >= changeTimeMin!.Value)
            .WhereIf(changeTimeMax.HasValue, e => e.ChangeTime <= changeTimeMax!.Value);
    }
}
