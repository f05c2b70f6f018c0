/*
 * Declares how StaffAnnualCost rows are queried, on top of IRepository's basic operations. A
 * caller can load one row with its Staff, list rows with or without that Staff, or count the
 * matches. The filters cover the fiscal year id, name and code, the estimated, actual and current
 * cost ranges, the calendar year range, and the start and end date ranges. Each filter defaults to
 * null, and each Min/Max pair bounds one column. Paging defaults to skipCount 0 and maxResultCount
 * int.MaxValue, so a caller that leaves both out requests no page limit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Staffs;

public interface IStaffAnnualCostRepository : IRepository<StaffAnnualCost, Guid>
{
    /// <summary>
    /// Returns the row with the given id together with its Staff.
    /// </summary>
    Task<StaffAnnualCostWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default);

    /// <summary>
    /// This is the only list overload that takes staffId, and it also adds sorting and paging.
    /// </summary>
    Task<List<StaffAnnualCostWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This list returns bare rows and takes every filter of the other list except staffId.
    /// </summary>
    Task<List<StaffAnnualCost>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Counts the matches with the same filters as the navigation-property list, including staffId,
    /// but it takes no sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
