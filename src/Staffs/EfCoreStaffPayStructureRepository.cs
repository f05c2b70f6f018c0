/*
 * Reads StaffPayStructure rows through Entity Framework Core, either on their own or paired with
 * their Staff and PayStructure rows. Paged lists and counts follow one path: build a base query,
 * narrow it with the matching ApplyFilter overload, order it, then page it or count it. The paired
 * shape comes from GetQueryForNavigationPropertiesAsync, a left join in which a missing staff or
 * pay structure becomes null instead of dropping the row. A filter argument left null adds no
 * condition, so a call with no arguments matches every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Staffs
{
    /// <summary>
    /// Repository keyed by Guid. It inherits the generic EF Core repository operations from the ABP
    /// base class and adds filtered, sorted and paged reads.
    /// </summary>
    public class EfCoreStaffPayStructureRepository : EfCoreRepository<SchoolDbContext, StaffPayStructure, Guid>, IStaffPayStructureRepository
    {
        /// <summary>
        /// The provider is passed to the base class, which uses it to supply the SchoolDbContext
        /// behind GetDbContextAsync, GetDbSetAsync and GetQueryableAsync.
        /// </summary>
        public EfCoreStaffPayStructureRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {

        }

        /// <summary>
        /// Returns the row with the given id, with its Staff and PayStructure looked up by foreign
        /// key. The result is null when no row has that id. Staff or PayStructure is null when its
        /// key matches nothing.
        /// </summary>
        public async Task<StaffPayStructureWithNavigationProperties> GetWithNavigationPropertiesAsync(
            Guid id,
            CancellationToken cancellationToken = default)
        {
            // The context is fetched first so the projection below can reference its Staffs and
            // PayStructures sets inside the expression that is translated to SQL.
            var dbContext = await GetDbContextAsync();
            // The two FirstOrDefault lookups inside the projection are translated as correlated
            // subqueries, not run one by one. The outer FirstOrDefault executes the query and
            // yields null when the Where matches no row.
            return (await GetDbSetAsync()).Where(b => b.Id == id).Select(staffPayStructure => new StaffPayStructureWithNavigationProperties
            {
                StaffPayStructure = staffPayStructure,
                Staff = dbContext.Staffs.FirstOrDefault(c => c.Id == staffPayStructure.StaffId),
                PayStructure = dbContext.PayStructures.FirstOrDefault(c => c.Id == staffPayStructure.PayStructureId)
            }).FirstOrDefault();
        }

        /// <summary>
        /// Every Min/Max pair is an inclusive range, and either end may be given alone. The staff
        /// and pay structure filters work only here and in GetCountAsync, because they need the
        /// joined shape.
        /// </summary>
        public async Task<List<StaffPayStructureWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
            string filterText = null,
            DateTime? beginDateMin = null,
            DateTime? beginDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            bool? isPaid = null,
            DateTime? paidTimeMin = null,
            DateTime? paidTimeMax = null,
            DateTime? salaryDateMin = null,
            DateTime? salaryDateMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            bool? lockCurrentCost = null,
            Guid? staffId = null,
            Guid? payStructureId = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // Filtering starts from the left-joined query so that the staffId and payStructureId
            // conditions can test e.Staff and e.PayStructure.
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, beginDateMin, beginDateMax, endDateMin, endDateMax, estimatedCostMin, estimatedCostMax, isPaid, paidTimeMin, paidTimeMax, salaryDateMin, salaryDateMax, actualCostMin, actualCostMax, currentCostMin, currentCostMax, lockCurrentCost, staffId, payStructureId);
            // sorting is a dynamic LINQ string parsed by System.Linq.Dynamic.Core, so its property
            // paths must exist on StaffPayStructureWithNavigationProperties. A null, empty or
            // whitespace value falls back to GetDefaultSorting(true). GetListAsync passes false
            // because it sorts the plain entity.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StaffPayStructureConsts.GetDefaultSorting(true) : sorting);
            // PageBy skips skipCount rows and then takes maxResultCount rows of the sorted result.
            // For example, skip 20 and max 10 return rows 21 to 30. The defaults of 0 and
            // int.MaxValue return everything. Ordering comes before paging so that pages are
            // consistent between calls.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Builds a left outer join: join…into followed by DefaultIfEmpty keeps a StaffPayStructure
        /// even when no Staff or PayStructure has the referenced Id. In that case the null
        /// navigation is what the result carries. The method is protected virtual, so a subclass
        /// can reshape the base query that both the list method and the count method use.
        /// </summary>
        protected virtual async Task<IQueryable<StaffPayStructureWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            return from staffPayStructure in (await GetDbSetAsync())
                   join staff in (await GetDbContextAsync()).Staffs on staffPayStructure.StaffId equals staff.Id into staffs
                   from staff in staffs.DefaultIfEmpty()
                   join payStructure in (await GetDbContextAsync()).PayStructures on staffPayStructure.PayStructureId equals payStructure.Id into payStructures
                   from payStructure in payStructures.DefaultIfEmpty()
                   select new StaffPayStructureWithNavigationProperties
                   {
                       StaffPayStructure = staffPayStructure,
                       Staff = staff,
                       PayStructure = payStructure
                   };
        }

        /// <summary>
        /// Filter overload for the joined shape. ABP's WhereIf appends its Where only when the
        /// first argument is true, so each unset bound costs nothing in the generated SQL. Bounds
        /// are inclusive: estimatedCostMin 100 with estimatedCostMax 500 keeps costs from 100 to
        /// 500, including both ends.
        /// </summary>
        protected virtual IQueryable<StaffPayStructureWithNavigationProperties> ApplyFilter(
            IQueryable<StaffPayStructureWithNavigationProperties> query,
            string filterText,
            DateTime? beginDateMin = null,
            DateTime? beginDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            bool? isPaid = null,
            DateTime? paidTimeMin = null,
            DateTime? paidTimeMax = null,
            DateTime? salaryDateMin = null,
            DateTime? salaryDateMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            bool? lockCurrentCost = null,
            Guid? staffId = null,
            Guid? payStructureId = null)
        {
            // A staffId or payStructureId of Guid.Empty is treated like null and adds no
            // condition. When one is set, the null check also excludes rows whose left join found
            // no match.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => true)
                .WhereIf(beginDateMin.HasValue, e => e.StaffPayStructure.BeginDate >= beginDateMin.Value)
                .WhereIf(beginDateMax.HasValue, e => e.StaffPayStructure.BeginDate <= beginDateMax.Value)
                .WhereIf(endDateMin.HasValue, e => e.StaffPayStructure.EndDate >= endDateMin.Value)
                .WhereIf(endDateMax.HasValue, e => e.StaffPayStructure.EndDate <= endDateMax.Value)
                .WhereIf(estimatedCostMin.HasValue, e => e.StaffPayStructure.EstimatedCost >= estimatedCostMin.Value)
                .WhereIf(estimatedCostMax.HasValue, e => e.StaffPayStructure.EstimatedCost <= estimatedCostMax.Value)
                .WhereIf(isPaid.HasValue, e => e.StaffPayStructure.IsPaid == isPaid)
                .WhereIf(paidTimeMin.HasValue, e => e.StaffPayStructure.PaidTime >= paidTimeMin.Value)
                .WhereIf(paidTimeMax.HasValue, e => e.StaffPayStructure.PaidTime <= paidTimeMax.Value)
                .WhereIf(salaryDateMin.HasValue, e => e.StaffPayStructure.SalaryDate >= salaryDateMin.Value)
                .WhereIf(salaryDateMax.HasValue, e => e.StaffPayStructure.SalaryDate <= salaryDateMax.Value)
                .WhereIf(actualCostMin.HasValue, e => e.StaffPayStructure.ActualCost >= actualCostMin.Value)
                .WhereIf(actualCostMax.HasValue, e => e.StaffPayStructure.ActualCost <= actualCostMax.Value)
                .WhereIf(currentCostMin.HasValue, e => e.StaffPayStructure.CurrentCost >= currentCostMin.Value)
                .WhereIf(currentCostMax.HasValue, e => e.StaffPayStructure.CurrentCost <= currentCostMax.Value)
                .WhereIf(lockCurrentCost.HasValue, e => e.StaffPayStructure.LockCurrentCost == lockCurrentCost)
                .WhereIf(staffId != null && staffId != Guid.Empty, e => e.Staff != null && e.Staff.Id == staffId)
                .WhereIf(payStructureId != null && payStructureId != Guid.Empty, e => e.PayStructure != null && e.PayStructure.Id == payStructureId);
        }

        /// <summary>
        /// Returns plain entities without the join, so it has no staffId or payStructureId
        /// parameters. The remaining filters, the sorting and the paging behave as in
        /// GetListWithNavigationPropertiesAsync.
        /// </summary>
        public async Task<List<StaffPayStructure>> GetListAsync(
            string filterText = null,
            DateTime? beginDateMin = null,
            DateTime? beginDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            bool? isPaid = null,
            DateTime? paidTimeMin = null,
            DateTime? paidTimeMax = null,
            DateTime? salaryDateMin = null,
            DateTime? salaryDateMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            bool? lockCurrentCost = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // The query's type is IQueryable<StaffPayStructure>, so this call resolves to the
            // entity overload of ApplyFilter and not the joined one.
            var query = ApplyFilter(await GetQueryableAsync(), filterText, beginDateMin, beginDateMax, endDateMin, endDateMax, estimatedCostMin, estimatedCostMax, isPaid, paidTimeMin, paidTimeMax, salaryDateMin, salaryDateMax, actualCostMin, actualCostMax, currentCostMin, currentCostMax, lockCurrentCost);
            // false selects the default sorting meant for the plain entity; a supplied sorting
            // string must name StaffPayStructure properties directly.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StaffPayStructureConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Counts the same joined, filtered set that GetListWithNavigationPropertiesAsync pages
        /// through. It takes no sorting or paging arguments, because neither changes the total.
        /// </summary>
        public async Task<long> GetCountAsync(
            string filterText = null,
            DateTime? beginDateMin = null,
            DateTime? beginDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            bool? isPaid = null,
            DateTime? paidTimeMin = null,
            DateTime? paidTimeMax = null,
            DateTime? salaryDateMin = null,
            DateTime? salaryDateMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            bool? lockCurrentCost = null,
            Guid? staffId = null,
            Guid? payStructureId = null,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, beginDateMin, beginDateMax, endDateMin, endDateMax, estimatedCostMin, estimatedCostMax, isPaid, paidTimeMin, paidTimeMax, salaryDateMin, salaryDateMax, actualCostMin, actualCostMax, currentCostMin, currentCostMax, lockCurrentCost, staffId, payStructureId);
            // GetCancellationToken from the base repository substitutes the ambient token when the
            // caller passes the default one.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Entity-level mirror of the joined filter overload, minus the two foreign key filters. A
        /// condition added to one overload has to be added to the other for list results and counts
        /// to agree.
        /// </summary>
        protected virtual IQueryable<StaffPayStructure> ApplyFilter(
            IQueryable<StaffPayStructure> query,
            string filterText,
            DateTime? beginDateMin = null,
            DateTime? beginDateMax = null,
            DateTime? endDateMin = null,
            DateTime? endDateMax = null,
            decimal? estimatedCostMin = null,
            decimal? estimatedCostMax = null,
            bool? isPaid = null,
            DateTime? paidTimeMin = null,
            DateTime? paidTimeMax = null,
            DateTime? salaryDateMin = null,
            DateTime? salaryDateMax = null,
            decimal? actualCostMin = null,
            decimal? actualCostMax = null,
            decimal? currentCostMin = null,
            decimal? currentCostMax = null,
            bool? lockCurrentCost = null)
        {
            // isPaid and lockCurrentCost are compared as nullables, but WhereIf applies those
            // comparisons only when a value is present, so each acts as a plain true-or-false
            // equality.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => true)
                .WhereIf(beginDateMin.HasValue, e => e.BeginDate >= beginDateMin.Value)
                .WhereIf(beginDateMax.HasValue, e => e.BeginDate <= beginDateMax.Value)
                .WhereIf(endDateMin.HasValue, e => e.EndDate >= endDateMin.Value)
                .WhereIf(endDateMax.HasValue, e => e.EndDate <= endDateMax.Value)
                .WhereIf(estimatedCostMin.HasValue, e => e.EstimatedCost >= estimatedCostMin.Value)
                .WhereIf(estimatedCostMax.HasValue, e => e.EstimatedCost <= estimatedCostMax.Value)
                .WhereIf(isPaid.HasValue, e => e.IsPaid == isPaid)
                .WhereIf(paidTimeMin.HasValue, e => e.PaidTime >= paidTimeMin.Value)
                .WhereIf(paidTimeMax.HasValue, e => e.PaidTime <= paidTimeMax.Value)
                .WhereIf(salaryDateMin.HasValue, e => e.SalaryDate >= salaryDateMin.Value)
                .WhereIf(salaryDateMax.HasValue, e => e.SalaryDate <= salaryDateMax.Value)
                .WhereIf(actualCostMin.HasValue, e => e.ActualCost >= actualCostMin.Value)
                .WhereIf(actualCostMax.HasValue, e => e.ActualCost <= actualCostMax.Value)
                .WhereIf(currentCostMin.HasValue, e => e.CurrentCost >= currentCostMin.Value)
                .WhereIf(currentCostMax.HasValue, e => e.CurrentCost <= currentCostMax.Value)
                .WhereIf(lockCurrentCost.HasValue, e => e.LockCurrentCost == lockCurrentCost);
        }
    }
}
