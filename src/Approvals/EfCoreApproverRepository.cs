/*
 * Reads Approver entities through EF Core, either alone or paired with the user row whose Id
 * equals the approver's ApproverId. The navigation query left-joins the approver set to AppUsers.
 * Filtering, dynamic sorting and paging are then added onto that IQueryable, so each call runs as
 * a single database query. Two ApplyFilter overloads apply the same text, enum and id conditions,
 * and only the navigation overload can also filter on the joined user's id. GetCountAsync uses the
 * navigation query and filter, so its total lines up with GetListWithNavigationPropertiesAsync for
 * the same arguments.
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

public class EfCoreApproverRepository : EfCoreRepository<SchoolDbContext, Approver, Guid>, IApproverRepository
{
    public EfCoreApproverRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    public async Task<ApproverWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default)
    {
        // Yields null when no approver has this id. Because the join is a left join, an approver
        // found without a matching user comes back with AppUser null.
        return await (await GetQueryForNavigationPropertiesAsync()).FirstOrDefaultAsync(e => e.Approver.Id == id, GetCancellationToken(cancellationToken));
    }

    public async Task<List<ApproverWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        ApprovalType? approvalType = null,
        ApprovalStatus? approvalState = null,
        string? approvalComment = null,
        string? approvalRecord = null,
        Guid? approvalId = null,
        Guid? approverId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, approvalType, approvalState, approvalComment, approvalRecord, approvalId, approverId);
        // The sorting string is parsed at runtime by System.Linq.Dynamic.Core against
        // ApproverWithNavigationProperties, so property paths must go through Approver or AppUser.
        // A blank value falls back to GetDefaultSorting(true), whereas GetListAsync passes false
        // for plain Approver rows.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ApproverConsts.GetDefaultSorting(true) : sorting);
        // PageBy skips and then takes rows. With the defaults of skip 0 and take int.MaxValue,
        // every filtered row is returned.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    protected virtual async Task<IQueryable<ApproverWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        // Left join: an approver whose user row is missing is still returned, with AppUser null.
        return from approver in (await GetDbSetAsync())
               join appUser in (await GetDbContextAsync()).AppUsers on approver.ApproverId equals appUser.Id into appUsers
               from appUser in appUsers.DefaultIfEmpty()
               select new ApproverWithNavigationProperties
               {
                   Approver = approver,
                   AppUser = appUser
               };
    }

    /// <summary>
    /// Each WhereIf adds its condition only when the argument is set: null values and blank or
    /// whitespace strings are ignored, and all added conditions must hold together. filterText
    /// matches when either ApprovalComment or ApprovalRecord contains it. Example: approvalState
    /// set and approverId equal to Guid.Empty adds only the state condition.
    /// </summary>
    protected virtual IQueryable<ApproverWithNavigationProperties> ApplyFilter(
        IQueryable<ApproverWithNavigationProperties> query,
        string? filterText,
        ApprovalType? approvalType = null,
        ApprovalStatus? approvalState = null,
        string? approvalComment = null,
        string? approvalRecord = null,
        Guid? approvalId = null,
        Guid? approverId = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Approver.ApprovalComment.Contains(filterText!) || e.Approver.ApprovalRecord.Contains(filterText!))
            .WhereIf(approvalType.HasValue, e => e.Approver.ApprovalType == approvalType)
            .WhereIf(approvalState.HasValue, e => e.Approver.ApprovalState == approvalState)
            .WhereIf(!string.IsNullOrWhiteSpace(approvalComment), e => e.Approver.ApprovalComment.Contains(approvalComment!))
            .WhereIf(!string.IsNullOrWhiteSpace(approvalRecord), e => e.Approver.ApprovalRecord.Contains(approvalRecord!))
            .WhereIf(approvalId.HasValue, e => e.Approver.ApprovalId == approvalId)
            .WhereIf(approverId != null && approverId != Guid.Empty, e => e.AppUser != null && e.AppUser.Id == approverId);
    }

    /// <summary>
    /// Offers no approverId filter, because these rows carry no joined user to match against.
    /// </summary>
    public async Task<List<Approver>> GetListAsync(
        string? filterText = null,
        ApprovalType? approvalType = null,
        ApprovalStatus? approvalState = null,
        string? approvalComment = null,
        string? approvalRecord = null,
        Guid? approvalId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // GetQueryableAsync yields IQueryable<Approver>, so overload resolution picks the Approver
        // overload of ApplyFilter below.
        var query = ApplyFilter(await GetQueryableAsync(), filterText, approvalType, approvalState, approvalComment, approvalRecord, approvalId);
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ApproverConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    public async Task<long> GetCountAsync(
        string? filterText = null,
        ApprovalType? approvalType = null,
        ApprovalStatus? approvalState = null,
        string? approvalComment = null,
        string? approvalRecord = null,
        Guid? approvalId = null,
        Guid? approverId = null,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, approvalType, approvalState, approvalComment, approvalRecord, approvalId, approverId);
        // Counts every filtered row with no sorting or paging applied, which gives the total to
        // report beside one page of results.
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Repeats the navigation overload's conditions directly on Approver fields. A change to one
    /// overload's conditions would need the same change in the other for both list methods to
    /// filter alike.
    /// </summary>
    protected virtual IQueryable<Approver> ApplyFilter(
        IQueryable<Approver> query,
        string? filterText,
        ApprovalType? approvalType = null,
        ApprovalStatus? approvalState = null,
        string? approvalComment = null,
        string? approvalRecord = null,
        Guid? approvalId = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.ApprovalComment.Contains(filterText!) || e.ApprovalRecord.Contains(filterText!))
            .WhereIf(approvalType.HasValue, e => e.ApprovalType == approvalType)
            .WhereIf(approvalState.HasValue, e => e.ApprovalState == approvalState)
            .WhereIf(!string.IsNullOrWhiteSpace(approvalComment), e => e.ApprovalComment.Contains(approvalComment!))
            .WhereIf(!string.IsNullOrWhiteSpace(approvalRecord), e => e.ApprovalRecord.Contains(approvalRecord!))
            .WhereIf(approvalId.HasValue, e => e.ApprovalId == approvalId);
    }
}
