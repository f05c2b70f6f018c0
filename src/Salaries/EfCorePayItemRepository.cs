/*
 * Gives filtered, sorted and paged reads of PayItem rows, either bare or paired with their Salary
 * and PayUnit through left joins. The paired reads build the joined query in
 * GetQueryForNavigationPropertiesAsync, narrow it with the matching ApplyFilter overload, then
 * sort and page it. GetListAsync uses the bare queryable and the PayItem overload, so it cannot
 * filter by salary or pay unit. GetCountAsync counts over the joined query, so it accepts the same
 * filters as GetListWithNavigationPropertiesAsync and can serve as its total. A blank sorting
 * string falls back to PayItemConsts.GetDefaultSorting.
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
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Salaries;

public class EfCorePayItemRepository : EfCoreRepository<SchoolDbContext, PayItem, Guid>, IPayItemRepository
{
    public EfCorePayItemRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    #region PayItemWithNavigationProperties

    /// <summary>
    /// Matches on the wrapped PayItem's Id and returns null when no row has that id, because
    /// FirstOrDefaultAsync yields the default for an empty result.
    /// </summary>
    public async Task<PayItemWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
    {
        return await (await GetQueryForNavigationPropertiesAsync())
            .FirstOrDefaultAsync(e => e.PayItem.Id == id, GetCancellationToken(cancellationToken));
    }
    
    public async Task<List<PayItemWithNavigationProperties>> GetListWithNavigationPropertiesAsync(string filterText = null, string name = null, decimal? baseAmountMin = null, decimal? baseAmountMax = null, decimal? factorMin = null, decimal? factorMax = null, decimal? dueMin = null, decimal? dueMax = null, decimal? actualPaidMin = null, decimal? actualPaidMax = null, int? displayOrderMin = null, int? displayOrderMax = null, Guid? salaryId = null, Guid? payUnitId = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, name, baseAmountMin, baseAmountMax, factorMin, factorMax, dueMin, dueMax, actualPaidMin, actualPaidMax, displayOrderMin, displayOrderMax, salaryId, payUnitId);
        // The sorting string is parsed at run time by System.Linq.Dynamic.Core against the joined
        // shape, so its property paths must resolve on PayItemWithNavigationProperties. The true
        // argument differs from the false that GetListAsync passes for bare PayItem rows.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? PayItemConsts.GetDefaultSorting(true) : sorting);
        // Sorting comes before PageBy so that pages are stable slices of one order. With the
        // defaults (skip 0, max int.MaxValue), every filtered row is returned.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Builds a composed IQueryable that runs nothing until it is enumerated, so callers can still
    /// add filters, ordering and paging to one SQL query.
    /// </summary>
    protected virtual async Task<IQueryable<PayItemWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        // Each join...into followed by DefaultIfEmpty is a left join. A pay item whose SalaryId or
        // PayUnitId has no matching row still appears, with Salary or PayUnit set to null.
        return from payItem in (await GetDbSetAsync())
            join salary in (await GetDbContextAsync()).Salaries on payItem.SalaryId equals salary.Id into salaries
            from salary in salaries.DefaultIfEmpty()
            join payUnit in (await GetDbContextAsync()).PayUnits on payItem.PayUnitId equals payUnit.Id into payUnits
            from payUnit in payUnits.DefaultIfEmpty()
            select new PayItemWithNavigationProperties
            {
                PayItem = payItem,
                Salary = salary,
                PayUnit = payUnit
            };
    }

    protected virtual IQueryable<PayItemWithNavigationProperties> ApplyFilter(
        IQueryable<PayItemWithNavigationProperties> query,
        string filterText,
        string name = null,
        decimal? baseAmountMin = null,
        decimal? baseAmountMax = null,
        decimal? factorMin = null,
        decimal? factorMax = null,
        decimal? dueMin = null,
        decimal? dueMax = null,
        decimal? actualPaidMin = null,
        decimal? actualPaidMax = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? salaryId = null,
        Guid? payUnitId = null)
    {
        // WhereIf adds a predicate only when its condition is true, so each null or blank argument
        // leaves the query unchanged. filterText and name both test Name as a substring, so
        // passing both keeps only names containing each of them. Bounds are inclusive: with
        // baseAmountMin 100 and baseAmountMax 200, amounts of exactly 100 and 200 are kept. A
        // salaryId or payUnitId of Guid.Empty counts as no filter. The null checks drop rows that
        // the left joins left without a salary or pay unit.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.PayItem.Name.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.PayItem.Name.Contains(name))
            .WhereIf(baseAmountMin.HasValue, e => e.PayItem.BaseAmount >= baseAmountMin!.Value)
            .WhereIf(baseAmountMax.HasValue, e => e.PayItem.BaseAmount <= baseAmountMax!.Value)
            .WhereIf(factorMin.HasValue, e => e.PayItem.Factor >= factorMin!.Value)
            .WhereIf(factorMax.HasValue, e => e.PayItem.Factor <= factorMax!.Value)
            .WhereIf(dueMin.HasValue, e => e.PayItem.Due >= dueMin!.Value)
            .WhereIf(dueMax.HasValue, e => e.PayItem.Due <= dueMax!.Value)
            .WhereIf(actualPaidMin.HasValue, e => e.PayItem.ActualPaid >= actualPaidMin!.Value)
            .WhereIf(actualPaidMax.HasValue, e => e.PayItem.ActualPaid <= actualPaidMax!.Value)
            .WhereIf(displayOrderMin.HasValue, e => e.PayItem.DisplayOrder >= displayOrderMin!.Value)
            .WhereIf(displayOrderMax.HasValue, e => e.PayItem.DisplayOrder <= displayOrderMax!.Value)
            .WhereIf(salaryId != null && salaryId != Guid.Empty, e => e.Salary != null && e.Salary.Id == salaryId)
            .WhereIf(payUnitId != null && payUnitId != Guid.Empty, e => e.PayUnit != null && e.PayUnit.Id == payUnitId);
    }
    #endregion

    /// <summary>
    /// Takes no salary or pay unit ids because it queries bare PayItem rows, which have no joined
    /// navigation data to filter on.
    /// </summary>
    public async Task<List<PayItem>> GetListAsync(
        string filterText = null,
        string name = null,
        decimal? baseAmountMin = null,
        decimal? baseAmountMax = null,
        decimal? factorMin = null,
        decimal? factorMax = null,
        decimal? dueMin = null,
        decimal? dueMax = null,
        decimal? actualPaidMin = null,
        decimal? actualPaidMax = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // The IQueryable<PayItem> argument selects the bare overload of ApplyFilter.
        var query = ApplyFilter((await GetQueryableAsync()), filterText, name, baseAmountMin, baseAmountMax, factorMin, factorMax, dueMin, dueMax, actualPaidMin, actualPaidMax, displayOrderMin, displayOrderMax);
        // The default sort is chosen with false, which differs from the true used for the joined
        // query. A caller-supplied sorting string must name PayItem properties directly.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? PayItemConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Takes the joined-query filters rather than GetListAsync's, so its total matches
    /// GetListWithNavigationPropertiesAsync given the same arguments.
    /// </summary>
    public async Task<long> GetCountAsync(
        string filterText = null,
        string name = null,
        decimal? baseAmountMin = null,
        decimal? baseAmountMax = null,
        decimal? factorMin = null,
        decimal? factorMax = null,
        decimal? dueMin = null,
        decimal? dueMax = null,
        decimal? actualPaidMin = null,
        decimal? actualPaidMax = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? salaryId = null,
        Guid? payUnitId = null,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, name, baseAmountMin, baseAmountMax, factorMin, factorMax, dueMin, dueMax, actualPaidMin, actualPaidMax, displayOrderMin, displayOrderMax, salaryId, payUnitId);
        // LongCountAsync returns the total as a long and ignores paging and sorting, which only
        // affect which rows are listed.
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    protected virtual IQueryable<PayItem> ApplyFilter(
         IQueryable<PayItem> query,
         string filterText,
         string name = null,
         decimal? baseAmountMin = null,
         decimal? baseAmountMax = null,
         decimal? factorMin = null,
         decimal? factorMax = null,
         decimal? dueMin = null,
         decimal? dueMax = null,
         decimal? actualPaidMin = null,
         decimal? actualPaidMax = null,
         int? displayOrderMin = null,
         int? displayOrderMax = null)
    {
        // Mirrors the predicates of the joined overload without the id filters. A change to either
        // overload needs the same change in the other, or counts and bare lists will drift apart.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Name.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name))
            .WhereIf(baseAmountMin.HasValue, e => e.BaseAmount >= baseAmountMin!.Value)
            .WhereIf(baseAmountMax.HasValue, e => e.BaseAmount <= baseAmountMax!.Value)
            .WhereIf(factorMin.HasValue, e => e.Factor >= factorMin!.Value)
            .WhereIf(factorMax.HasValue, e => e.Factor <= factorMax!.Value)
            .WhereIf(dueMin.HasValue, e => e.Due >= dueMin!.Value)
            .WhereIf(dueMax.HasValue, e => e.Due <= dueMax!.Value)
            .WhereIf(actualPaidMin.HasValue, e => e.ActualPaid >= actualPaidMin!.Value)
            .WhereIf(actualPaidMax.HasValue, e => e.ActualPaid <= actualPaidMax!.Value)
            .WhereIf(displayOrderMin.HasValue, e => e.DisplayOrder >= displayOrderMin!.Value)
            .WhereIf(displayOrderMax.HasValue, e => e.DisplayOrder <= displayOrderMax!.Value);
    }
}
