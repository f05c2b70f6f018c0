/*
 * Runs filtered, sorted and paged EF Core queries over PayUnit rows, either paired with their
 * optional PayUnitCategory or as bare entities. Reads of the paired shape build the query in
 * GetQueryForNavigationPropertiesAsync, narrow it with the matching ApplyFilter overload, then
 * sort and page it. GetCountAsync uses the same join and filter without sorting or paging, so its
 * total matches what the paired list pages through. GetListAsync skips the join and uses the
 * entity overload of ApplyFilter, which has no category condition. A filter argument that is null,
 * whitespace, absent or an empty Guid adds no condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using System.Linq.Dynamic.Core;
using Zaltavan.School.EntityFrameworkCore;
using System.Linq.Expressions;
namespace Zaltavan.School.Salaries
{
    public class EfCorePayUnitRepository : EfCoreRepository<SchoolDbContext, PayUnit, Guid>, IPayUnitRepository
    {
        public EfCorePayUnitRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {

        }

        public async Task<PayUnitWithNavigationProperties> GetWithNavigationPropertiesAsync(
            Guid id,
            CancellationToken cancellationToken = default)
        {
            // FirstOrDefaultAsync yields null when no PayUnit has this id. A PayUnit with no
            // matching category still comes back, with PayUnitCategory left null by the left join.
            return await (await GetQueryForNavigationPropertiesAsync())
                .Where(e => e.PayUnit.Id == id)
                .FirstOrDefaultAsync(GetCancellationToken(cancellationToken));
        }

        public async Task<List<PayUnitWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
            string filterText = null,
            string name = null,
            string alias = null,
            string displayName = null,
            PayUnitType? payUnitType = null,
            Guid? payUnitCategoryId = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(
                query: query,
                filterText: filterText,
                name: name,
                alias: alias,
                displayName: displayName,
                payUnitType: payUnitType,
                payUnitCategoryId: payUnitCategoryId);
            // Sorting is a dynamic LINQ string over the joined shape, so property paths start at
            // PayUnit; GetDefaultSorting(true) gives that prefixed default.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? PayUnitConsts.GetDefaultSorting(true) : sorting);
            // With the defaults, skip 0 and take int.MaxValue, every filtered row is returned. For
            // example, skipCount 20 and maxResultCount 10 return rows 21 to 30 in the chosen
            // order.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        protected virtual async Task<IQueryable<PayUnitWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            // The group join followed by DefaultIfEmpty is a left outer join. A PayUnit whose
            // PayUnitCategoryId matches no category is kept, and its payUnitCategory is null.
            return from payUnit in (await GetDbSetAsync())
                   join payUnitCategory in (await GetDbContextAsync()).PayUnitCategories on payUnit.PayUnitCategoryId equals payUnitCategory.Id into payUnitCategories
                   from payUnitCategory in payUnitCategories.DefaultIfEmpty()
                   select new PayUnitWithNavigationProperties
                   {
                       PayUnit = payUnit,
                       PayUnitCategory = payUnitCategory
                   };
        }

        protected virtual IQueryable<PayUnitWithNavigationProperties> ApplyFilter(
            IQueryable<PayUnitWithNavigationProperties> query,
            string filterText,
            string name = null,
            string alias = null,
            string displayName = null,
            PayUnitType? payUnitType = null,
            Guid? payUnitCategoryId = null)
        {
            // Each WhereIf adds its predicate only when its condition is true, and every added
            // predicate is ANDed with the others. Only filterText ORs across Name, Alias and
            // DisplayName. For example, filterText "ab" with a PayUnitType keeps rows where any of
            // the three fields contains "ab" and whose type equals the given one. A null or
            // empty-Guid category id adds no category condition, and the category test also drops
            // rows whose category is null.
            return query
                    .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.PayUnit.Name.Contains(filterText) || e.PayUnit.Alias.Contains(filterText) || e.PayUnit.DisplayName.Contains(filterText))
                    .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.PayUnit.Name.Contains(name))
                    .WhereIf(!string.IsNullOrWhiteSpace(alias), e => e.PayUnit.Alias.Contains(alias))
                    .WhereIf(!string.IsNullOrWhiteSpace(displayName), e => e.PayUnit.DisplayName.Contains(displayName))
                    .WhereIf(payUnitType.HasValue, e => e.PayUnit.PayUnitType == payUnitType)
                    .WhereIf(payUnitCategoryId != null && payUnitCategoryId != Guid.Empty, e => e.PayUnitCategory != null && e.PayUnitCategory.Id == payUnitCategoryId);
        }
        public async Task<List<PayUnit>> GetListAsync(
            string filterText = null,
            string name = null,
            string alias = null,
            string displayName = null,
            PayUnitType? payUnitType = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // This overload takes no category id. Called with the same other arguments as
            // GetCountAsync and no category id, it applies the same conditions.
            var query = ApplyFilter((await GetQueryableAsync()), filterText, name, alias, displayName, payUnitType);
            // The default sort here is unprefixed because the properties sit directly on PayUnit,
            // not under a PayUnit member.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? PayUnitConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        public async Task<long> GetCountAsync(
            string filterText = null,
            string name = null,
            string alias = null,
            string displayName = null,
            PayUnitType? payUnitType = null,
            Guid? payUnitCategoryId = null,
            CancellationToken cancellationToken = default)
        {
            // The same join as the paired list keeps the category filter available to the count.
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(
                query: query,
                filterText: filterText,
                name: name,
                alias: alias,
                displayName: displayName,
                payUnitType: payUnitType,
                payUnitCategoryId: payUnitCategoryId);
            // Only the filter applies here. Sorting and paging would not change the total.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Mirrors the joined overload condition for condition, minus the category test, but runs
        /// against PayUnit columns directly.
        /// </summary>
        protected virtual IQueryable<PayUnit> ApplyFilter(
            IQueryable<PayUnit> query,
            string filterText,
            string name = null,
            string alias = null,
            string displayName = null,
            PayUnitType? payUnitType = null)
        {
            return query
                    .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Name.Contains(filterText) || e.Alias.Contains(filterText) || e.DisplayName.Contains(filterText))
                    .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name))
                    .WhereIf(!string.IsNullOrWhiteSpace(alias), e => e.Alias.Contains(alias))
                    .WhereIf(!string.IsNullOrWhiteSpace(displayName), e => e.DisplayName.Contains(displayName))
                    .WhereIf(payUnitType.HasValue, e => e.PayUnitType == payUnitType);
        }
    }
}
