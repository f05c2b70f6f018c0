/*
 * Declares how StaffPayStructure rows are queried, on top of IRepository's basic operations. A
 * caller can load one assignment with its Staff and PayStructure, list assignments with or without
 * those links, or count them. The filters cover the begin, end, paid-time and salary-date ranges,
 * the estimated, actual and current cost ranges, and the isPaid and lockCurrentCost flags. Every
 * filter is nullable, so a flag can be left unset instead of being forced to true or false. Paging
 * defaults to skipCount 0 and maxResultCount int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Staffs;

public interface IStaffPayStructureRepository : IRepository<StaffPayStructure, Guid>
{
    /// <summary>
    /// Returns the assignment with the given id together with its Staff and PayStructure.
    /// </summary>
    Task<StaffPayStructureWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This list accepts staffId and payStructureId on top of the date, cost and flag filters, and
    /// it adds sorting and paging.
    /// </summary>
    Task<List<StaffPayStructureWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This list returns bare rows and takes every filter of the other list except staffId and
    /// payStructureId.
    /// </summary>
    Task<List<StaffPayStructure>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Counts the matches with the same filters as the navigation-property list, including staffId
    /// and payStructureId, but it takes no sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
