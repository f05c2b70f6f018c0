/*
 * Reads Term records from the school database for single lookups, filtered lists and counts, with
 * optional text, range, type and measure-unit criteria. Queries that need the related measure unit
 * start from a left-join projection that pairs each term with its unit or with null, while the
 * plain list starts from the bare term set. Both paths pass through a matching ApplyFilter
 * overload that adds a Where clause only for each supplied criterion, then order and page before
 * the query runs. The count uses the joined projection and its filter, so its total matches the
 * joined list for the same arguments.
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

namespace Zaltavan.School.Terms;

public class EfCoreTermRepository : EfCoreRepository<SchoolDbContext, Term, Guid>, ITermRepository
{
    public EfCoreTermRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {

    }

    public async Task<TermWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
    {
        // Yields null when no term has this id, since FirstOrDefaultAsync returns the default. The
        // unit in a found result is null when the term has no matching unit, because of the left
        // join.
        return await (await GetQueryForNavigationPropertiesAsync()).FirstOrDefaultAsync(e => e.Term.Id == id, GetCancellationToken(cancellationToken));
    }

    public async Task<List<TermWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string filterText = null,
        string name = null,
        string displayName = null,
        string description = null,
        string code = null,
        int? periodMin = null,
        int? periodMax = null,
        TermType? termType = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? termMeasureUnitId = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, name, displayName, description, code, periodMin, periodMax, termType, displayOrderMin, displayOrderMax, termMeasureUnitId);
        // A null, empty or whitespace sorting string falls back to the TermConsts default for the
        // joined shape (true). Any other string is parsed by Dynamic LINQ as an ordering
        // expression, so it must name members reachable from TermWithNavigationProperties, that
        // is, through Term or TermMeasureUnit.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? TermConsts.GetDefaultSorting(true) : sorting);
        // PageBy skips skipCount rows and then takes maxResultCount rows. With the defaults of 0
        // and int.MaxValue, every matching row comes back.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    protected virtual async Task<IQueryable<TermWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        // The join ... into followed by DefaultIfEmpty forms a left outer join. A term whose
        // TermMeasureUnitId matches no unit still appears once, with TermMeasureUnit set to null,
        // rather than being dropped.
        return from term in (await GetDbSetAsync())
               join termMeasureUnit in (await GetDbContextAsync()).TermMeasureUnits on term.TermMeasureUnitId equals termMeasureUnit.Id into termMeasureUnits
               from termMeasureUnit in termMeasureUnits.DefaultIfEmpty()
               select new TermWithNavigationProperties
               {
                   Term = term,
                   TermMeasureUnit = termMeasureUnit
               };
    }

    /// <summary>
    /// Each WhereIf adds its predicate only when its condition holds, so null or whitespace strings
    /// and null bounds impose no restriction, and the predicates that are added combine with AND.
    /// The bounds are inclusive: periodMin 2 with periodMax 4 keeps periods 2, 3 and 4. filterText
    /// matches when any one of the four text fields contains it.
    /// </summary>
    protected virtual IQueryable<TermWithNavigationProperties> ApplyFilter(
        IQueryable<TermWithNavigationProperties> query,
        string filterText,
        string name = null,
        string displayName = null,
        string description = null,
        string code = null,
        int? periodMin = null,
        int? periodMax = null,
        TermType? termType = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? termMeasureUnitId = null)
    {
        // A termMeasureUnitId of null or Guid.Empty skips the unit filter. Any other value drops
        // terms whose joined unit is null, as well as terms whose unit has a different id.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Term.Name.Contains(filterText) || e.Term.DisplayName.Contains(filterText) || e.Term.Description.Contains(filterText) || e.Term.Code.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Term.Name.Contains(name))
            .WhereIf(!string.IsNullOrWhiteSpace(displayName), e => e.Term.DisplayName.Contains(displayName))
            .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Term.Description.Contains(description))
            .WhereIf(!string.IsNullOrWhiteSpace(code), e => e.Term.Code.Contains(code))
            .WhereIf(periodMin.HasValue, e => e.Term.Period >= periodMin.Value)
            .WhereIf(periodMax.HasValue, e => e.Term.Period <= periodMax.Value)
            .WhereIf(termType.HasValue, e => e.Term.TermType == termType.Value)
            .WhereIf(displayOrderMin.HasValue, e => e.Term.DisplayOrder >= displayOrderMin.Value)
            .WhereIf(displayOrderMax.HasValue, e => e.Term.DisplayOrder <= displayOrderMax.Value)
            .WhereIf(termMeasureUnitId != null && termMeasureUnitId != Guid.Empty, e => e.TermMeasureUnit != null && e.TermMeasureUnit.Id == termMeasureUnitId);
    }

    /// <summary>
    /// Returns bare Term entities without the join and takes no measure unit id, so it cannot
    /// filter by unit.
    /// </summary>
    public async Task<List<Term>> GetListAsync(
        string filterText = null,
        string name = null,
        string displayName = null,
        string description = null,
        string code = null,
        int? periodMin = null,
        int? periodMax = null,
        TermType? termType = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = ApplyFilter((await GetQueryableAsync()), filterText, name, displayName, description, code, periodMin, periodMax, termType, displayOrderMin, displayOrderMax);
        // The default ordering comes from TermConsts with false, the variant used here for bare
        // Term rows rather than for the joined shape.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? TermConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    public async Task<long> GetCountAsync(
        string filterText = null,
        string name = null,
        string displayName = null,
        string description = null,
        string code = null,
        int? periodMin = null,
        int? periodMax = null,
        TermType? termType = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? termMeasureUnitId = null,
        CancellationToken cancellationToken = default)
    {
        // Counts over the joined projection so that the unit criterion can apply. No ordering or
        // paging is added, so the result is the total across all pages.
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, name, displayName, description, code, periodMin, periodMax, termType, displayOrderMin, displayOrderMax, termMeasureUnitId);
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Mirrors the joined overload predicate by predicate but reads the fields off Term directly
    /// and has no unit criterion. Changing one overload without the other makes GetListAsync
    /// disagree with GetCountAsync and GetListWithNavigationPropertiesAsync for the same arguments.
    /// </summary>
    protected virtual IQueryable<Term> ApplyFilter(IQueryable<Term> query, string filterText, string name = null, string displayName = null, string description = null, string code = null, int? periodMin = null, int? periodMax = null, TermType? termType = null, int? displayOrderMin = null, int? displayOrderMax = null)
    {
        return query.WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Name.Contains(filterText) || e.DisplayName.Contains(filterText) || e.Description.Contains(filterText) || e.Code.Contains(filterText))
                    .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name))
                    .WhereIf(!string.IsNullOrWhiteSpace(displayName), e => e.DisplayName.Contains(displayName))
                    .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Description.Contains(description))
                    .WhereIf(!string.IsNullOrWhiteSpace(code), e => e.Code.Contains(code))
                    .WhereIf(periodMin.HasValue, e => e.Period >= periodMin.Value)
                    .WhereIf(periodMax.HasValue, e => e.Period <= periodMax.Value)
                    .WhereIf(termType.HasValue, e => e.TermType == termType.Value)
                    .WhereIf(displayOrderMin.HasValue, e => e.DisplayOrder >= displayOrderMin.Value)
                    .WhereIf(displayOrderMax.HasValue, e => e.DisplayOrder <= displayOrderMax.Value);
    }
}
