/*
 * Query contract for Term on top of the generic repository. It fetches one term with its measure
 * unit by id, returns filtered lists with or without the measure unit, and gives a filtered count.
 * Every filter parameter defaults to null, so a caller names only the filters it needs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Terms;

public interface ITermRepository : IRepository<Term, Guid>
{
    /// <summary>
    /// Fetches one term by id together with the TermMeasureUnit that its TermMeasureUnitId points
    /// at.
    /// </summary>
    Task<TermWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default);

    /// <summary>
    /// With the defaults, maxResultCount int.MaxValue and skipCount 0, no page limit applies; the
    /// Min/Max pairs bound Period and DisplayOrder.
    /// </summary>
    Task<List<TermWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same filters as the list above except termMeasureUnitId, so this list cannot
    /// narrow terms by measure unit.
    /// </summary>
    Task<List<Term>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the list filters, including termMeasureUnitId, but has no sorting or paging
    /// parameters, since a count needs neither.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
