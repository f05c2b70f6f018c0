/*
 * An Entity Framework Core repository, built on ABP's generic repository, that returns Leave
 * records filtered, sorted and paged, along with matching counts. There are two query shapes. One
 * wraps each Leave in a LeaveWithNavigationProperties object built by
 * GetQueryForNavigationPropertiesAsync, and the other queries Leave entities directly. Each shape
 * has its own ApplyFilter overload. Every list method filters first, then orders by a dynamic LINQ
 * sort string, then pages. When no sort string is given, LeaveConsts.GetDefaultSorting supplies
 * one, with true passed for the wrapped shape and false for the plain one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;


namespace Zaltavan.School.Approvals
{
    /// <summary>
    /// Inherits the generic create, read, update and delete operations for Leave keyed by Guid from
    /// EfCoreRepository, and adds the query methods that ILeaveRepository declares.
    /// </summary>
    public class EfCoreLeaveRepository : EfCoreRepository<SchoolDbContext, Leave, Guid>, ILeaveRepository
    {
        /// <summary>
        /// The provider is handed to the base class, which resolves the SchoolDbContext each time a
        /// query needs it rather than holding one context here.
        /// </summary>
        public EfCoreLeaveRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Builds the wrapped query and takes the first row whose Leave.Id equals id. It yields
        /// null when no row matches, because FirstOrDefaultAsync returns the default value of a
        /// reference type.
        /// </summary>
        public async Task<LeaveWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
        {
            return await (await GetQueryForNavigationPropertiesAsync()).FirstOrDefaultAsync(e => e.Leave.Id == id, GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Runs three steps in order: filter, sort, page. Paging happens last so that, with
        /// skipCount 20 and maxResultCount 10, the caller gets rows 21 to 30 of the filtered,
        /// sorted result. The default maxResultCount of int.MaxValue returns every row after the
        /// skip.
        /// </summary>
        public async Task<List<LeaveWithNavigationProperties>> GetListWithNavigationPropertiesAsync(string filterText = null, string number = null, LeaveType? leaveType = null, DateTime? beginTimeMin = null, DateTime? beginTimeMax = null, DateTime? endTimeMin = null, DateTime? endTimeMax = null, DateTime? closedTimeMin = null, DateTime? closedTimeMax = null, double? durationMin = null, double? durationMax = null, string reason = null, LeaveStatus? leaveState = null, ApprovalStatus? approvalState = null, Guid? applicantId = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, number, leaveType, beginTimeMin, beginTimeMax, endTimeMin, endTimeMax, closedTimeMin, closedTimeMax, durationMin, durationMax, reason, leaveState, approvalState, applicantId);
            // A sorting value that is null, empty or only whitespace counts as absent. Dynamic
            // LINQ parses the string against the wrapped type, so property paths go through Leave,
            // such as Leave.Number.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? LeaveConsts.GetDefaultSorting(true) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// The projection fills only the Leave property. Because the method is virtual, a subclass
        /// can override it to join related data into the wrapper, and every method that uses it
        /// will pick that up.
        /// </summary>
        protected virtual async Task<IQueryable<LeaveWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            return from leave in (await GetDbSetAsync())
                   select new LeaveWithNavigationProperties
                   {
                       Leave = leave
                   };
        }

        /// <summary>
        /// Every WhereIf adds its predicate only when its condition holds, so a null or whitespace
        /// argument drops that criterion. All added criteria are combined with AND, and each min
        /// and max bound is inclusive. For example, if only beginTimeMin is set, leaves starting on
        /// or after it pass, with no upper limit.
        /// </summary>
        protected virtual IQueryable<LeaveWithNavigationProperties> ApplyFilter(
            IQueryable<LeaveWithNavigationProperties> query,
            string filterText,
            string number = null,
            LeaveType? leaveType = null,
            DateTime? beginTimeMin = null,
            DateTime? beginTimeMax = null,
            DateTime? endTimeMin = null,
            DateTime? endTimeMax = null,
            DateTime? closedTimeMin = null,
            DateTime? closedTimeMax = null,
            double? durationMin = null,
            double? durationMax = null,
            string reason = null,
            LeaveStatus? leaveState = null,
            ApprovalStatus? approvalState = null,
            Guid? applicantId = null)
        {
            // filterText matches a substring of either Number or Reason. An applicantId that is
            // null or Guid.Empty adds no applicant criterion. EF Core translates these predicates
            // to SQL, so whether matching is case-sensitive depends on the database.
            return query
                    .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Leave.Number.Contains(filterText) || e.Leave.Reason.Contains(filterText))
                    .WhereIf(!string.IsNullOrWhiteSpace(number), e => e.Leave.Number.Contains(number))
                    .WhereIf(leaveType.HasValue, e => e.Leave.LeaveType == leaveType)
                    .WhereIf(beginTimeMin.HasValue, e => e.Leave.BeginTime >= beginTimeMin.Value)
                    .WhereIf(beginTimeMax.HasValue, e => e.Leave.BeginTime <= beginTimeMax.Value)
                    .WhereIf(endTimeMin.HasValue, e => e.Leave.EndTime >= endTimeMin.Value)
                    .WhereIf(endTimeMax.HasValue, e => e.Leave.EndTime <= endTimeMax.Value)
                    .WhereIf(closedTimeMin.HasValue, e => e.Leave.ClosedTime >= closedTimeMin.Value)
                    .WhereIf(closedTimeMax.HasValue, e => e.Leave.ClosedTime <= closedTimeMax.Value)
                    .WhereIf(durationMin.HasValue, e => e.Leave.Duration >= durationMin.Value)
                    .WhereIf(durationMax.HasValue, e => e.Leave.Duration <= durationMax.Value)
                    .WhereIf(!string.IsNullOrWhiteSpace(reason), e => e.Leave.Reason.Contains(reason))
                    .WhereIf(leaveState.HasValue, e => e.Leave.LeaveState == leaveState)
                    .WhereIf(approvalState.HasValue, e => e.Leave.ApprovalState == approvalState)
                    .WhereIf(applicantId.HasValue && applicantId != Guid.Empty, e => e.Leave.ApplicantId == applicantId);
        }

        /// <summary>
        /// Works like the wrapped list method, but it queries Leave entities straight from
        /// GetQueryableAsync. Sort strings therefore name Leave properties directly, and the
        /// default sort comes from GetDefaultSorting(false). It takes no applicantId, so it cannot
        /// filter by applicant.
        /// </summary>
        public async Task<List<Leave>> GetListAsync(
            string filterText = null,
            string number = null,
            LeaveType? leaveType = null,
            DateTime? beginTimeMin = null,
            DateTime? beginTimeMax = null,
            DateTime? endTimeMin = null,
            DateTime? endTimeMax = null,
            DateTime? closedTimeMin = null,
            DateTime? closedTimeMax = null,
            double? durationMin = null,
            double? durationMax = null,
            string reason = null,
            LeaveStatus? leaveState = null,
            ApprovalStatus? approvalState = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            var query = ApplyFilter((await GetQueryableAsync()), filterText, number, leaveType, beginTimeMin, beginTimeMax, endTimeMin, endTimeMax, closedTimeMin, closedTimeMax, durationMin, durationMax, reason, leaveState, approvalState);
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? LeaveConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Counts the wrapped query under the same filters as GetListWithNavigationPropertiesAsync,
        /// including applicantId, so the total fits the pages that method returns. It skips sorting
        /// and paging because neither changes the count. The count is returned as a long.
        /// </summary>
        public async Task<long> GetCountAsync(
            string filterText = null,
            string number = null,
            LeaveType? leaveType = null,
            DateTime? beginTimeMin = null,
            DateTime? beginTimeMax = null,
            DateTime? endTimeMin = null,
            DateTime? endTimeMax = null,
            DateTime? closedTimeMin = null,
            DateTime? closedTimeMax = null,
            double? durationMin = null,
            double? durationMax = null,
            string reason = null,
            LeaveStatus? leaveState = null,
            ApprovalStatus? approvalState = null,
            Guid? applicantId = null,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, number, leaveType, beginTimeMin, beginTimeMax, endTimeMin, endTimeMax, closedTimeMin, closedTimeMax, durationMin, durationMax, reason, leaveState, approvalState, applicantId);
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Applies the same predicates, in the same order, as the wrapped overload, but reads Leave
        /// members directly and has no applicant criterion. A change to one filter overload needs
        /// the matching change in the other, or the two list methods will disagree on which leaves
        /// pass.
        /// </summary>
        protected virtual IQueryable<Leave> ApplyFilter(
            IQueryable<Leave> query,
            string filterText,
            string number = null,
            LeaveType? leaveType = null,
            DateTime? beginTimeMin = null,
            DateTime? beginTimeMax = null,
            DateTime? endTimeMin = null,
            DateTime? endTimeMax = null,
            DateTime? closedTimeMin = null,
            DateTime? closedTimeMax = null,
            double? durationMin = null,
            double? durationMax = null,
            string reason = null,
            LeaveStatus? leaveState = null,
            ApprovalStatus? approvalState = null)
        {
            return query
                    .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Number.Contains(filterText) || e.Reason.Contains(filterText))
                    .WhereIf(!string.IsNullOrWhiteSpace(number), e => e.Number.Contains(number))
                    .WhereIf(leaveType.HasValue, e => e.LeaveType == leaveType)
                    .WhereIf(beginTimeMin.HasValue, e => e.BeginTime >= beginTimeMin.Value)
                    .WhereIf(beginTimeMax.HasValue, e => e.BeginTime <= beginTimeMax.Value)
                    .WhereIf(endTimeMin.HasValue, e => e.EndTime >= endTimeMin.Value)
                    .WhereIf(endTimeMax.HasValue, e => e.EndTime <= endTimeMax.Value)
                    .WhereIf(closedTimeMin.HasValue, e => e.ClosedTime >= closedTimeMin.Value)
                    .WhereIf(closedTimeMax.HasValue, e => e.ClosedTime <= closedTimeMax.Value)
                    .WhereIf(durationMin.HasValue, e => e.Duration >= durationMin.Value)
                    .WhereIf(durationMax.HasValue, e => e.Duration <= durationMax.Value)
                    .WhereIf(!string.IsNullOrWhiteSpace(reason), e => e.Reason.Contains(reason))
                    .WhereIf(leaveState.HasValue, e => e.LeaveState == leaveState)
                    .WhereIf(approvalState.HasValue, e => e.ApprovalState == approvalState);
        }
    }
}
