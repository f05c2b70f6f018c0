/*
 * Declares searches over reward point history entries. Filters cover points, balance, used amount,
 * message, end-date range, valid points, related order, creation-time range and entry type.
 * Entries can be fetched singly or in pages through a wrapper, or listed as plain entities. A
 * count accepts the same filters as the wrapped list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.RewardPoints;

/// <summary>
/// Extends the generic ABP repository for RewardPointsHistory keyed by Guid with the filtered
/// queries below.
/// </summary>
public interface IRewardPointsHistoryRepository : IRepository<RewardPointsHistory, Guid>
{
    /// <summary>
    /// Returns one history entry by id inside a RewardPointsHistoryWithNavigationProperties
    /// wrapper.
    /// </summary>
    Task<RewardPointsHistoryWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Every filter defaults to null. maxResultCount defaults to int.MaxValue and skipCount to 0,
    /// so omitting paging requests every match from the first row. Only this method and
    /// GetCountAsync accept appUserId.
    /// </summary>
    Task<List<RewardPointsHistoryWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        int? pointsMin = null,
        int? pointsMax = null,
        int? pointsBalanceMin = null,
        int? pointsBalanceMax = null,
        decimal? usedAmountMin = null,
        decimal? usedAmountMax = null,
        string? message = null,
        DateTime? endDateMin = null,
        DateTime? endDateMax = null,
        int? validPointsMin = null,
        int? validPointsMax = null,
        Guid? relatedOrderId = null,
        DateTime? createdOnTimeMin = null,
        DateTime? createdOnTimeMax = null,
        RewardPointType? rewardPointType = null,
        Guid? appUserId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same filters as the wrapped list except appUserId and returns bare
    /// RewardPointsHistory entities.
    /// </summary>
    Task<List<RewardPointsHistory>> GetListAsync(
        string? filterText = null,
        int? pointsMin = null,
        int? pointsMax = null,
        int? pointsBalanceMin = null,
        int? pointsBalanceMax = null,
        decimal? usedAmountMin = null,
        decimal? usedAmountMax = null,
        string? message = null,
        DateTime? endDateMin = null,
        DateTime? endDateMax = null,
        int? validPointsMin = null,
        int? validPointsMax = null,
        Guid? relatedOrderId = null,
        DateTime? createdOnTimeMin = null,
        DateTime? createdOnTimeMax = null,
        RewardPointType? rewardPointType = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Uses exactly the wrapped list's filters without sorting or paging, so its total covers the
    /// same rows that list pages through.
    /// </summary>
    Task<long> GetCountAsync(
        string? filterText = null,
        int? pointsMin = null,
        int? pointsMax = null,
        int? pointsBalanceMin = null,
        int? pointsBalanceMax = null,
        decimal? usedAmountMin = null,
        decimal? usedAmountMax = null,
        string? message = null,
        DateTime? endDateMin = null,
        DateTime? endDateMax = null,
        int? validPointsMin = null,
        int? validPointsMax = null,
        Guid? relatedOrderId = null,
        DateTime? createdOnTimeMin = null,
        DateTime? createdOnTimeMax = null,
        RewardPointType? rewardPointType = null,
        Guid? appUserId = null,
        CancellationToken cancellationToken = default);
}
