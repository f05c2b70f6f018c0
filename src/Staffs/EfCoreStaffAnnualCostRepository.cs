/*
 * Reads StaffAnnualCost records through EF Core, either alone or left-joined to their Staff row,
 * with optional filtering, sorting and paging. GetQueryForNavigationPropertiesAsync builds the
 * joined query, which is shared by the single-item lookup, the joined list and the count. Two
 * ApplyFilter overloads apply the same criteria, one to the joined rows (plus a staff criterion)
 * and one to bare entities. Each list method filters first, then orders, then pages. The count
 * uses the joined query and the same filters as GetListWithNavigationPropertiesAsync, so it
 * matches that list's total before paging.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School;
using System.Linq.Expressions;
using Zaltavan.School.EntityFrameworkCore;


namespace Zaltavan.School.Staffs
{
    /// <summary>
    /// The ABP base class supplies GetDbSetAsync, GetDbContextAsync, GetQueryableAsync and
    /// GetCancellationToken, which every query here starts from.
    /// </summary>
    public class EfCoreStaffAnnualCostRepository : EfCoreRepository<SchoolDbContext, StaffAnnualCost, Guid>, IStaffAnnualCostRepository
    {
        /// <summary>
        /// The provider is handed to the base class, which uses it to obtain the SchoolDbContext
        /// when each query is built rather than holding one context here.
        /// </summary>
        public EfCoreStaffAnnualCostRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Returns null when no row has the given id, and the result's Staff is null when the
        /// StaffId has no matching Staffs row, because of the left join.
        /// </summary>
        public async Task<StaffAnnualCostWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
        {
            return await (await GetQueryForNavigationPropertiesAsync())
                .FirstOrDefaultAsync(e => e.StaffAnnualCost.Id == id, GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// An empty or whitespace sorting string falls back to
        /// StaffAnnualCostConsts.GetDefaultSorting(true). Any other string is parsed by
        /// System.Linq.Dynamic.Core's OrderBy against StaffAnnualCostWithNavigationProperties, so
        /// its property paths must be written relative to that wrapper, for example through its
        /// StaffAnnualCost member.
        /// </summary>
        public async Task<List<StaffAnnualCostWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
            string filterText = null,
            Guid? fiscalYearId = null,
            string fiscalYearName = null,
            string fiscalYearCode = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            int? calendarYearMin = null,
            int? calendarYearMax = null,
            DateTime? startDateMin = null,
            DateTime? startDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            Guid? staffId = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();

            query = ApplyFilter(query, filterText, fiscalYearId, fiscalYearName, fiscalYearCode, estimatedCostMin, estimatedCostMax, actualCostMin, actualCostMax, currentCostMin, currentCostMax, calendarYearMin, calendarYearMax, startDateMin, startDateMax, endDateMin, endDateMax, staffId);
            // Ordering is applied before paging so that the skip and take run over a defined order
            // and repeated page requests return consistent slices.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StaffAnnualCostConsts.GetDefaultSorting(true) : sorting);

            // PageBy skips skipCount rows and takes maxResultCount. For example, skipCount 20 and
            // maxResultCount 10 yield rows 21 to 30 of the ordered result. The default
            // int.MaxValue returns every remaining row.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// The join ... into plus DefaultIfEmpty pair translates to a left join. Each
        /// StaffAnnualCost appears exactly once, since it is matched on Staff.Id, and it is kept
        /// with Staff set to null when no staff matches. The query is only composed here and runs
        /// when a caller materialises it.
        /// </summary>
        protected virtual async Task<IQueryable<StaffAnnualCostWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            return from staffAnnualCost in (await GetDbSetAsync())
                   join staff in (await GetDbContextAsync()).Staffs on staffAnnualCost.StaffId equals staff.Id into staffs
                   from staff in staffs.DefaultIfEmpty()
                   select new StaffAnnualCostWithNavigationProperties
                   {
                       StaffAnnualCost = staffAnnualCost,
                       Staff = staff
                   };
        }

        /// <summary>
        /// Each WhereIf adds its predicate only when its condition holds, and every added predicate
        /// is combined with AND. Null bounds and null, empty or whitespace strings therefore impose
        /// nothing. Min and max bounds are inclusive: estimatedCostMin 1000 with estimatedCostMax
        /// 5000 keeps costs of exactly 1000 and 5000. filterText matches as a substring of either
        /// FiscalYearName or FiscalYearCode.
        /// </summary>
        protected virtual IQueryable<StaffAnnualCostWithNavigationProperties> ApplyFilter(
            IQueryable<StaffAnnualCostWithNavigationProperties> query,
            string filterText,
            Guid? fiscalYearId = null,
            string fiscalYearName = null,
            string fiscalYearCode = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            int? calendarYearMin = null,
            int? calendarYearMax = null,
            DateTime? startDateMin = null,
            DateTime? startDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            Guid? staffId = null)
        {
            // The staff criterion is skipped for both null and Guid.Empty. When it applies, rows
            // whose left join found no staff are dropped, because of the null check on Staff.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.StaffAnnualCost.FiscalYearName.Contains(filterText) || e.StaffAnnualCost.FiscalYearCode.Contains(filterText))
                .WhereIf(fiscalYearId.HasValue, e => e.StaffAnnualCost.FiscalYearId == fiscalYearId)
                .WhereIf(!string.IsNullOrWhiteSpace(fiscalYearName), e => e.StaffAnnualCost.FiscalYearName.Contains(fiscalYearName))
                .WhereIf(!string.IsNullOrWhiteSpace(fiscalYearCode), e => e.StaffAnnualCost.FiscalYearCode.Contains(fiscalYearCode))
                .WhereIf(estimatedCostMin.HasValue, e => e.StaffAnnualCost.EstimatedCost >= estimatedCostMin.Value)
                .WhereIf(estimatedCostMax.HasValue, e => e.StaffAnnualCost.EstimatedCost <= estimatedCostMax.Value)
                .WhereIf(actualCostMin.HasValue, e => e.StaffAnnualCost.ActualCost >= actualCostMin.Value)
                .WhereIf(actualCostMax.HasValue, e => e.StaffAnnualCost.ActualCost <= actualCostMax.Value)
                .WhereIf(currentCostMin.HasValue, e => e.StaffAnnualCost.CurrentCost >= currentCostMin.Value)
                .WhereIf(currentCostMax.HasValue, e => e.StaffAnnualCost.CurrentCost <= currentCostMax.Value)
                .WhereIf(calendarYearMin.HasValue, e => e.StaffAnnualCost.CalendarYear >= calendarYearMin.Value)
                .WhereIf(calendarYearMax.HasValue, e => e.StaffAnnualCost.CalendarYear <= calendarYearMax.Value)
                .WhereIf(startDateMin.HasValue, e => e.StaffAnnualCost.StartDate >= startDateMin.Value)
                .WhereIf(startDateMax.HasValue, e => e.StaffAnnualCost.StartDate <= startDateMax.Value)
                .WhereIf(endDateMin.HasValue, e => e.StaffAnnualCost.EndDate >= endDateMin.Value)
                .WhereIf(endDateMax.HasValue, e => e.StaffAnnualCost.EndDate <= endDateMax.Value)
                .WhereIf(staffId != null && staffId != Guid.Empty, e => e.Staff != null && e.Staff.Id == staffId);
        }

        /// <summary>
        /// Queries bare StaffAnnualCost entities without the Staff join, so this method takes no
        /// staffId and its sorting string names entity properties directly. An empty sorting string
        /// falls back to GetDefaultSorting(false) instead of the joined variant.
        /// </summary>
        public async Task<List<StaffAnnualCost>> GetListAsync(
            string filterText = null,
            Guid? fiscalYearId = null,
            string fiscalYearName = null,
            string fiscalYearCode = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            int? calendarYearMin = null,
            int? calendarYearMax = null,
            DateTime? startDateMin = null,
            DateTime? startDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // Uses the entity overload of ApplyFilter, chosen here by the
            // IQueryable<StaffAnnualCost> argument type.
            var query = ApplyFilter((await GetQueryableAsync()), filterText, fiscalYearId, fiscalYearName, fiscalYearCode, estimatedCostMin, estimatedCostMax, actualCostMin, actualCostMax, currentCostMin, currentCostMax, calendarYearMin, calendarYearMax, startDateMin, startDateMax, endDateMin, endDateMax);
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StaffAnnualCostConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Counts over the joined query with the staff criterion, mirroring
        /// GetListWithNavigationPropertiesAsync's filters. It skips ordering and paging because
        /// neither changes the total. It returns a long via LongCountAsync.
        /// </summary>
        public async Task<long> GetCountAsync(
            string filterText = null,
            Guid? fiscalYearId = null,
            string fiscalYearName = null,
            string fiscalYearCode = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            int? calendarYearMin = null,
            int? calendarYearMax = null,
            DateTime? startDateMin = null,
            DateTime? startDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            Guid? staffId = null,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, fiscalYearId, fiscalYearName, fiscalYearCode, estimatedCostMin, estimatedCostMax, actualCostMin, actualCostMax, currentCostMin, currentCostMax, calendarYearMin, calendarYearMax, startDateMin, startDateMax, endDateMin, endDateMax, staffId);
            // The count runs as a single database query. GetCancellationToken lets the base class
            // substitute its own token when none is passed.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// This overload holds the same criteria as the joined overload, minus staffId, applied
        /// straight to entity properties. A criterion added or changed in one overload has to be
        /// matched in the other, or GetListAsync results will stop agreeing with GetCountAsync
        /// totals for the same arguments.
        /// </summary>
        protected virtual IQueryable<StaffAnnualCost> ApplyFilter(
            IQueryable<StaffAnnualCost> query,
            string filterText,
            Guid? fiscalYearId = null,
            string fiscalYearName = null,
            string fiscalYearCode = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            int? calendarYearMin = null,
            int? calendarYearMax = null,
            DateTime? startDateMin = null,
            DateTime? startDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null)
        {
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.FiscalYearName.Contains(filterText) || e.FiscalYearCode.Contains(filterText))
                .WhereIf(fiscalYearId.HasValue, e => e.FiscalYearId == fiscalYearId)
                .WhereIf(!string.IsNullOrWhiteSpace(fiscalYearName), e => e.FiscalYearName.Contains(fiscalYearName))
                .WhereIf(!string.IsNullOrWhiteSpace(fiscalYearCode), e => e.FiscalYearCode.Contains(fiscalYearCode))
                .WhereIf(estimatedCostMin.HasValue, e => e.EstimatedCost >= estimatedCostMin.Value)
                .WhereIf(estimatedCostMax.HasValue, e => e.EstimatedCost <= estimatedCostMax.Value)
                .WhereIf(actualCostMin.HasValue, e => e.ActualCost >= actualCostMin.Value)
                .WhereIf(actualCostMax.HasValue, e => e.ActualCost <= actualCostMax.Value)
                .WhereIf(currentCostMin.HasValue, e => e.CurrentCost >= currentCostMin.Value)
                .WhereIf(currentCostMax.HasValue, e => e.CurrentCost <= currentCostMax.Value)
                .WhereIf(calendarYearMin.HasValue, e => e.CalendarYear >= calendarYearMin.Value)
                .WhereIf(calendarYearMax.HasValue, e => e.CalendarYear <= calendarYearMax.Value)
                .WhereIf(startDateMin.HasValue, e => e.StartDate >= startDateMin.Value)
                .WhereIf(startDateMax.HasValue, e => e.StartDate <= startDateMax.Value)
                .WhereIf(endDateMin.HasValue, e => e.EndDate >= endDateMin.Value)
                .WhereIf(endDateMax.HasValue, e => e.EndDate <= endDateMax.Value);
        }
    }
}
