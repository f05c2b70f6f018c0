/*
 * Reads pay-structure/pay-unit link rows from the school database, either as bare entities or
 * paired with their linked pay unit and pay structure. The paired shape is built by
 * GetQueryForNavigationPropertiesAsync as a left-joined query; the ApplyFilter overload for that
 * shape narrows it, and the single-item lookup, paged list and count all build on it. GetListAsync
 * uses the entity-only ApplyFilter overload over the plain entity set instead. Each method
 * composes an IQueryable and runs it once, so filtering, sorting and paging happen in the database
 * query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;
using Zaltavan.School.Salaries;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp;
using System.Threading;

namespace Zaltavan.School.Salaries;

public class EfCorePayStructurePayUnitRepository : EfCoreRepository<SchoolDbContext, PayStructurePayUnit, Guid>, IPayStructurePayUnitRepository
{
    /// <summary>
    /// Database access goes through the ABP EF Core base repository, which obtains the context from
    /// the injected provider.
    /// </summary>
    public EfCorePayStructurePayUnitRepository(IDbContextProvider<SchoolDbContext> dbContextProvider) : base(dbContextProvider) { }

    /// <summary>
    /// Looks up one link row by its own Id in the joined query and returns null when no row
    /// matches; PayUnit or PayStructure inside the result can also be null when the referenced row
    /// is absent.
    /// </summary>
    public async Task<PayStructurePayUnitWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
    {
        return await (await GetQueryForNavigationPropertiesAsync()).FirstOrDefaultAsync(e => e.PayStructurePayUnit.Id == id, GetCancellationToken(cancellationToken));
    }

    public async Task<List<PayStructurePayUnitWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        Guid? payStructureId = null,
        Guid? payUnitId = null,
        decimal? baseAmountMin = null,
        decimal? baseAmountMax = null,
        decimal? factorMin = null,
        decimal? factorMax = null,
        bool? isAutomaticallyCalculateEnabled = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        bool? isDeduction = null,
        bool? keepDueSameAsActual = null,
        bool? notIncludedInTotal = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // Filtering, sorting and paging run in this order, so paging counts only rows that passed
        // the filters, in sorted order.
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, payStructureId, payUnitId, baseAmountMin, baseAmountMax, factorMin, factorMax, isAutomaticallyCalculateEnabled, displayOrderMin, displayOrderMax, isDeduction, keepDueSameAsActual, notIncludedInTotal);
        // The sorting string is parsed by System.Linq.Dynamic.Core against the joined shape, so a
        // caller's members must be paths such as "PayStructurePayUnit.DisplayOrder", not bare
        // entity properties. A null, empty or whitespace string falls back to the default from
        // PayStructurePayUnitConsts, requested here with true.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? PayStructurePayUnitConsts.GetDefaultSorting(true) : sorting);
        // PageBy skips skipCount rows and takes maxResultCount; with the defaults (0 and
        // int.MaxValue) every matching row is returned.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Both joins are left joins (join … into … DefaultIfEmpty), so a link row whose PayUnitId or
    /// PayStructureId matches nothing still appears, with null in that navigation slot rather than
    /// being dropped.
    /// </summary>
    protected virtual async Task<IQueryable<PayStructurePayUnitWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        return from payStructurePayUnit in (await GetDbSetAsync())
               join payUnit in (await GetDbContextAsync()).PayUnits on payStructurePayUnit.PayUnitId equals payUnit.Id into payUnits
               from payUnit in payUnits.DefaultIfEmpty()
               join payStructure in (await GetDbContextAsync()).PayStructures on payStructurePayUnit.PayStructureId equals payStructure.Id into payStructures
               from payStructure in payStructures.DefaultIfEmpty()
               select new PayStructurePayUnitWithNavigationProperties
               {
                   PayStructurePayUnit = payStructurePayUnit,
                   PayUnit = payUnit,
                   PayStructure = payStructure
               };
    }

    /// <summary>
    /// Each WhereIf adds its predicate only when its argument is supplied, and all added predicates
    /// are combined with AND. Range bounds are inclusive: baseAmountMin 10 and baseAmountMax 20
    /// keep amounts 10, 15 and 20, and a minimum above the maximum yields no rows.
    /// </summary>
    protected virtual IQueryable<PayStructurePayUnitWithNavigationProperties> ApplyFilter(
        IQueryable<PayStructurePayUnitWithNavigationProperties> query,
        string? filterText,
        Guid? payStructureId = null,
        Guid? payUnitId = null,
        decimal? baseAmountMin = null,
        decimal? baseAmountMax = null,
        decimal? factorMin = null,
        decimal? factorMax = null,
        bool? isAutomaticallyCalculateEnabled = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        bool? isDeduction = null,
        bool? keepDueSameAsActual = null,
        bool? notIncludedInTotal = null)
    {
        // The id filters near the end test the joined PayUnit and PayStructure rather than the
        // foreign-key columns, so a row whose referenced entity is missing is excluded when that
        // filter is active. A Guid.Empty id counts as no filter here.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => true)
            .WhereIf(baseAmountMin.HasValue, e => e.PayStructurePayUnit.BaseAmount >= baseAmountMin!.Value)
            .WhereIf(baseAmountMax.HasValue, e => e.PayStructurePayUnit.BaseAmount <= baseAmountMax!.Value)
            .WhereIf(factorMin.HasValue, e => e.PayStructurePayUnit.Factor >= factorMin!.Value)
            .WhereIf(factorMax.HasValue, e => e.PayStructurePayUnit.Factor <= factorMax!.Value)
            .WhereIf(isAutomaticallyCalculateEnabled.HasValue, e => e.PayStructurePayUnit.IsAutomaticallyCalculateEnabled == isAutomaticallyCalculateEnabled)
            .WhereIf(displayOrderMin.HasValue, e => e.PayStructurePayUnit.DisplayOrder >= displayOrderMin!.Value)
            .WhereIf(displayOrderMax.HasValue, e => e.PayStructurePayUnit.DisplayOrder <= displayOrderMax!.Value)
            .WhereIf(isDeduction.HasValue, e => e.PayStructurePayUnit.IsDeduction == isDeduction)
            .WhereIf(keepDueSameAsActual.HasValue, e => e.PayStructurePayUnit.KeepDueSameAsActual == keepDueSameAsActual)
            .WhereIf(notIncludedInTotal.HasValue, e => e.PayStructurePayUnit.NotIncludedInTotal == notIncludedInTotal)
            .WhereIf(payUnitId != null && payUnitId != Guid.Empty, e => e.PayUnit != null && e.PayUnit.Id == payUnitId)
            .WhereIf(payStructureId != null && payStructureId != Guid.Empty, e => e.PayStructure != null && e.PayStructure.Id == payStructureId);
    }

    /// <summary>
    /// Returns bare link entities with no joins; it uses the entity-shaped ApplyFilter overload,
    /// and null sorting falls back to the default requested with false.
    /// </summary>
    public async Task<List<PayStructurePayUnit>> GetListAsync(
        string? filterText = null,
        Guid? payStructureId = null,
        Guid? payUnitId = null,
        decimal? baseAmountMin = null,
        decimal? baseAmountMax = null,
        decimal? factorMin = null,
        decimal? factorMax = null,
        bool? isAutomaticallyCalculateEnabled = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        bool? isDeduction = null,
        bool? keepDueSameAsActual = null,
        bool? notIncludedInTotal = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // Unlike the joined overload, this filter compares the foreign-key columns directly and
        // applies when the id has any value, so passing Guid.Empty filters for rows whose key
        // equals Guid.Empty instead of being ignored.
        var query = ApplyFilter((await GetQueryableAsync()), filterText, payStructureId, payUnitId, baseAmountMin, baseAmountMax, factorMin, factorMax, isAutomaticallyCalculateEnabled, displayOrderMin, displayOrderMax, isDeduction, keepDueSameAsActual, notIncludedInTotal);
        // Here the sorting string is evaluated against PayStructurePayUnit itself, so members are
        // named without the "PayStructurePayUnit." prefix.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? PayStructurePayUnitConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Counts over the same joined query and joined-shape filter that
    /// GetListWithNavigationPropertiesAsync uses, so the total agrees with that method's pages for
    /// the same filter arguments; no sorting or paging is applied.
    /// </summary>
    public async Task<long> GetCountAsync(
        string? filterText = null,
        Guid? payStructureId = null,
        Guid? payUnitId = null,
        decimal? baseAmountMin = null,
        decimal? baseAmountMax = null,
        decimal? factorMin = null,
        decimal? factorMax = null,
        bool? isAutomaticallyCalculateEnabled = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        bool? isDeduction = null,
        bool? keepDueSameAsActual = null,
        bool? notIncludedInTotal = null,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, payStructureId, payUnitId, baseAmountMin, baseAmountMax, factorMin, factorMax, isAutomaticallyCalculateEnabled, displayOrderMin, displayOrderMax, isDeduction, keepDueSameAsActual, notIncludedInTotal);
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Entity-level counterpart of the joined ApplyFilter, with the same inclusive ranges and AND
    /// combination; the predicates reference entity properties directly because no joined rows
    /// exist in this query.
    /// </summary>
    protected virtual IQueryable<PayStructurePayUnit> ApplyFilter(
        IQueryable<PayStructurePayUnit> query,
        string? filterText,
        Guid? payStructureId = null,
        Guid? payUnitId = null,
        decimal? baseAmountMin = null,
        decimal? baseAmountMax = null,
        decimal? factorMin = null,
        decimal? factorMax = null,
        bool? isAutomaticallyCalculateEnabled = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        bool? isDeduction = null,
        bool? keepDueSameAsActual = null,
        bool? notIncludedInTotal = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => true)
            .WhereIf(payStructureId.HasValue, e => e.PayStructureId == payStructureId)
            .WhereIf(payUnitId.HasValue, e => e.PayUnitId == payUnitId)
            .WhereIf(baseAmountMin.HasValue, e => e.BaseAmount >= baseAmountMin!.Value)
            .WhereIf(baseAmountMax.HasValue, e => e.BaseAmount <= baseAmountMax!.Value)
            .WhereIf(factorMin.HasValue, e => e.Factor >= factorMin!.Value)
            .WhereIf(factorMax.HasValue, e => e.Factor <= factorMax!.Value)
            .WhereIf(isAutomaticallyCalculateEnabled.HasValue, e => e.IsAutomaticallyCalculateEnabled == isAutomaticallyCalculateEnabled)
            .WhereIf(displayOrderMin.HasValue, e => e.DisplayOrder >= displayOrderMin!.Value)
            .WhereIf(displayOrderMax.HasValue, e => e.DisplayOrder <= displayOrderMax!.Value)
            .WhereIf(isDeduction.HasValue, e => e.IsDeduction == isDeduction)
            .WhereIf(keepDueSameAsActual.HasValue, e => e.KeepDueSameAsActual == keepDueSameAsActual)
            .WhereIf(notIncludedInTotal.HasValue, e => e.NotIncludedInTotal == notIncludedInTotal);
    }
}
