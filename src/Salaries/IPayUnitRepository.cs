/*
 * Declares how PayUnit rows are queried, on top of IRepository's basic operations. A caller can
 * fetch one unit with its category, list units with or without that category, or count them. Every
 * filter defaults to null, and paging defaults to skipping nothing with an int.MaxValue limit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Salaries;

public interface IPayUnitRepository : IRepository<PayUnit, Guid>
{
    /// <summary>
    /// Returns the unit with the given id together with its PayUnitCategory.
    /// </summary>
    Task<PayUnitWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This list takes the name, alias, display name, type and category filters, plus sorting and
    /// paging.
    /// </summary>
    Task<List<PayUnitWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string filterText = null,
        string name = null,
        string alias = null,
        string displayName = null,
        PayUnitType? payUnitType = null,
        Guid? payUnitCategoryId = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This list returns bare PayUnit rows and takes no payUnitCategoryId, unlike the other list
    /// and the count.
    /// </summary>
    Task<List<PayUnit>> GetListAsync(
        string filterText = null,
        string name = null,
        string alias = null,
        string displayName = null,
        PayUnitType? payUnitType = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Counts the matches and takes the same filters as the navigation-property list, including
    /// payUnitCategoryId, with no sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        string name = null,
        string alias = null,
        string displayName = null,
        PayUnitType? payUnitType = null,
        Guid? payUnitCategoryId = null,
        CancellationToken cancellationToken = default);
}
