/*
 * Declares how PayItem rows are queried, on top of the basic operations that IRepository brings. A
 * caller can fetch one item with its navigation data, fetch a filtered, sorted and paged list with
 * or without that data, or count the matches. Each filter parameter defaults to null, and the
 * Min/Max pairs bound a range for one column. Paging defaults to skipCount 0 and maxResultCount
 * int.MaxValue, so a caller that sets neither asks for no page limit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Salaries;

public interface IPayItemRepository : IRepository<PayItem, Guid>
{
    /// <summary>
    /// Looks up one item by id and returns it together with its Salary and PayUnit.
    /// </summary>
    Task<PayItemWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default);

    /// <summary>
    /// This overload takes salaryId and payUnitId on top of the name, amount, factor, due, paid and
    /// display-order filters.
    /// </summary>
    Task<List<PayItemWithNavigationProperties>> GetListWithNavigationPropertiesAsync(string filterText = null, string name = null, decimal? baseAmountMin = null, decimal? baseAmountMax = null, decimal? factorMin = null, decimal? factorMax = null, decimal? dueMin = null, decimal? dueMax = null, decimal? actualPaidMin = null, decimal? actualPaidMax = null, int? displayOrderMin = null, int? displayOrderMax = null, Guid? salaryId = null, Guid? payUnitId = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default);

    /// <summary>
    /// This overload returns bare PayItem rows and takes the same filters as the
    /// navigation-property list, except for salaryId and payUnitId.
    /// </summary>
    Task<List<PayItem>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Counts the matches and takes the same filters as the navigation-property list, including
    /// salaryId and payUnitId, but it takes no sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
