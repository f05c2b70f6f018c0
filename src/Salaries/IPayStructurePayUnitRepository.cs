/*
 * Declares how PayStructurePayUnit rows are queried, on top of IRepository's basic operations. A
 * caller can load one row with its PayStructure and PayUnit, list rows with or without those
 * links, or count them. Every filter is nullable, including the bool? flags, so a caller can leave
 * any of them unset instead of choosing true or false. The Min/Max pairs bound the amount, factor
 * and display-order ranges.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Salaries;

public interface IPayStructurePayUnitRepository : IRepository<PayStructurePayUnit, Guid>
{
    /// <summary>
    /// Looks up one row by id and returns it with its PayUnit and PayStructure.
    /// </summary>
    Task<PayStructurePayUnitWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default);

    /// <summary>
    /// With the default skipCount 0 and maxResultCount int.MaxValue, a caller that sets no paging
    /// asks for no page limit.
    /// </summary>
    Task<List<PayStructurePayUnitWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This overload returns bare rows but takes exactly the same filter set as the
    /// navigation-property list, including payStructureId and payUnitId.
    /// </summary>
    Task<List<PayStructurePayUnit>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// It mirrors the list filters without sorting or paging, so a count can be paired with either
    /// list for the same criteria.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
