/*
 * Reads reward point history records through Entity Framework Core, returning either bare entities
 * or wrapper objects that hold the entity. Each read builds a query, narrows it with one of the
 * two ApplyFilter overloads, then orders it by a sorting string (or a default) and pages it before
 * running it in the database. Both overloads apply the same optional bounds, but only the wrapper
 * overload can filter by user. The count method uses the wrapper query and its filter, so its
 * total lines up with GetListWithNavigationPropertiesAsync for the same arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;
namespace Zaltavan.School.RewardPoints
{
    /// <summary>
    /// Repository for RewardPointsHistory keyed by Guid; the base class supplies the DbContext,
    /// DbSet access and the standard CRUD methods.
    /// </summary>
    public class EfCoreRewardPointsHistoryRepository
        : EfCoreRepository<SchoolDbContext, RewardPointsHistory, Guid>,
            IRewardPointsHistoryRepository
    {
        public EfCoreRewardPointsHistoryRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Looks up one record by id in wrapper form and returns null when no record has that id.
        /// </summary>
        public async Task<RewardPointsHistoryWithNavigationProperties> GetWithNavigationPropertiesAsync(
            Guid id,
            CancellationToken cancellationToken = default)
        {
            return await (await GetQueryForNavigationPropertiesAsync())
                .Where(e => e.RewardPointsHistory.Id == id)
                .FirstOrDefaultAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Lists wrapper records that pass every supplied filter; each null argument leaves its
        /// field unfiltered, so a call with no arguments returns all rows in default order.
        /// </summary>
        public async Task<List<RewardPointsHistoryWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            // The filters are combined with AND, and each Min/Max bound is inclusive: pointsMin 10
            // with pointsMax 50 keeps rows whose Points are 10, 50 or anything between.
            query = ApplyFilter(query, filterText, pointsMin, pointsMax, pointsBalanceMin, pointsBalanceMax, usedAmountMin, usedAmountMax, message, endDateMin, endDateMax, validPointsMin, validPointsMax, relatedOrderId, createdOnTimeMin, createdOnTimeMax, rewardPointType, appUserId);
            // The sorting text is parsed by System.Linq.Dynamic.Core, so it must name members of
            // the wrapper type; a null or whitespace value falls back to the default sorting for
            // the wrapper form (argument true).
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? RewardPointsHistoryConsts.GetDefaultSorting(true) : sorting);
            // Paging is applied after ordering so pages stay stable: skipCount 20 with
            // maxResultCount 10 returns the 21st to 30th rows of the ordered result.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Wraps each entity in a RewardPointsHistoryWithNavigationProperties with only
        /// RewardPointsHistory set; the query stays unexecuted so callers can add filters, ordering
        /// and paging before it reaches the database.
        /// </summary>
        protected virtual async Task<IQueryable<RewardPointsHistoryWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            return (await GetDbSetAsync()).Select(rewardPointsHistory => new RewardPointsHistoryWithNavigationProperties
            {
                RewardPointsHistory = rewardPointsHistory
            });
        }

        /// <summary>
        /// Wrapper-form filter; every predicate reaches through RewardPointsHistory and runs only
        /// when its argument is present.
        /// </summary>
        protected virtual IQueryable<RewardPointsHistoryWithNavigationProperties> ApplyFilter(
            IQueryable<RewardPointsHistoryWithNavigationProperties> query,
            string? filterText,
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
            Guid? appUserId = null)
        {
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.RewardPointsHistory.Message.Contains(filterText!))
                .WhereIf(pointsMin.HasValue, e => e.RewardPointsHistory.Points >= pointsMin!.Value)
                .WhereIf(pointsMax.HasValue, e => e.RewardPointsHistory.Points <= pointsMax!.Value)
                .WhereIf(pointsBalanceMin.HasValue, e => e.RewardPointsHistory.PointsBalance >= pointsBalanceMin!.Value)
                .WhereIf(pointsBalanceMax.HasValue, e => e.RewardPointsHistory.PointsBalance <= pointsBalanceMax!.Value)
                .WhereIf(usedAmountMin.HasValue, e => e.RewardPointsHistory.UsedAmount >= usedAmountMin!.Value)
                .WhereIf(usedAmountMax.HasValue, e => e.RewardPointsHistory.UsedAmount <= usedAmountMax!.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(message), e => e.RewardPointsHistory.Message.Contains(message!))
                .WhereIf(endDateMin.HasValue, e => e.RewardPointsHistory.EndDate >= endDateMin!.Value)
                .WhereIf(endDateMax.HasValue, e => e.RewardPointsHistory.EndDate <= endDateMax!.Value)
                .WhereIf(validPointsMin.HasValue, e => e.RewardPointsHistory.ValidPoints >= validPointsMin!.Value)
                .WhereIf(validPointsMax.HasValue, e => e.RewardPointsHistory.ValidPoints <= validPointsMax!.Value)
                .WhereIf(relatedOrderId.HasValue, e => e.RewardPointsHistory.RelatedOrderId == relatedOrderId!.Value)
                .WhereIf(createdOnTimeMin.HasValue, e => e.RewardPointsHistory.CreatedOnTime >= createdOnTimeMin!.Value)
                .WhereIf(createdOnTimeMax.HasValue, e => e.RewardPointsHistory.CreatedOnTime <= createdOnTimeMax!.Value)
                .WhereIf(rewardPointType.HasValue, e => e.RewardPointsHistory.RewardPointType == rewardPointType)
                .WhereIf(appUserId != null && appUserId != Guid.Empty, e => e.RewardPointsHistory.AppUserId == appUserId);
        }

        /// <summary>
        /// Lists bare entities with the same filters as the wrapper list, but with no user filter,
        /// since this path has no appUserId parameter.
        /// </summary>
        public async Task<List<RewardPointsHistory>> GetListAsync(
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
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryableAsync();
            // The call resolves to the entity overload of ApplyFilter because the query is
            // IQueryable of RewardPointsHistory.
            query = ApplyFilter(query, filterText, pointsMin, pointsMax, pointsBalanceMin, pointsBalanceMax, usedAmountMin, usedAmountMax, message, endDateMin, endDateMax, validPointsMin, validPointsMax, relatedOrderId, createdOnTimeMin, createdOnTimeMax, rewardPointType);
            // Uses the default sorting for the entity form (argument false), so the sorting string
            // here names entity members directly.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? RewardPointsHistoryConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Counts rows matching the filters without ordering or paging; pass the same arguments
        /// used for GetListWithNavigationPropertiesAsync to get its total before paging.
        /// </summary>
        public async Task<long> GetCountAsync(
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
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            // Filtering the wrapper query instead of the DbSet makes the appUserId filter
            // available, which the entity overload lacks.
            query = ApplyFilter(query, filterText, pointsMin, pointsMax, pointsBalanceMin, pointsBalanceMax, usedAmountMin, usedAmountMax, message, endDateMin, endDateMax, validPointsMin, validPointsMax, relatedOrderId, createdOnTimeMin, createdOnTimeMax, rewardPointType, appUserId);
            // LongCountAsync returns a long, so totals above int.MaxValue do not overflow.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Entity-form filter matching the wrapper overload predicate for predicate, minus the user
        /// filter; a change to one overload needs the same change in the other or list results and
        /// counts will drift apart.
        /// </summary>
        protected virtual IQueryable<RewardPointsHistory> ApplyFilter(
            IQueryable<RewardPointsHistory> query,
            string? filterText,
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
            RewardPointType? rewardPointType = null)
        {
            // WhereIf adds a predicate only when its condition is true, so absent bounds leave no
            // clause in the generated SQL.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Message.Contains(filterText!))
                .WhereIf(pointsMin.HasValue, e => e.Points >= pointsMin!.Value)
                .WhereIf(pointsMax.HasValue, e => e.Points <= pointsMax!.Value)
                .WhereIf(pointsBalanceMin.HasValue, e => e.PointsBalance >= pointsBalanceMin!.Value)
                .WhereIf(pointsBalanceMax.HasValue, e => e.PointsBalance <= pointsBalanceMax!.Value)
                .WhereIf(usedAmountMin.HasValue, e => e.UsedAmount >= usedAmountMin!.Value)
                .WhereIf(usedAmountMax.HasValue, e => e.UsedAmount <= usedAmountMax!.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(message), e => e.Message.Contains(message!))
                .WhereIf(endDateMin.HasValue, e => e.EndDate >= endDateMin!.Value)
                .WhereIf(endDateMax.HasValue, e => e.EndDate <= endDateMax!.Value)
                .WhereIf(validPointsMin.HasValue, e => e.ValidPoints >= validPointsMin!.Value)
                .WhereIf(validPointsMax.HasValue, e => e.ValidPoints <= validPointsMax!.Value)
                .WhereIf(relatedOrderId.HasValue, e => e.RelatedOrderId == relatedOrderId!.Value)
                .WhereIf(createdOnTimeMin.HasValue, e => e.CreatedOnTime >= createdOnTimeMin!.Value)
                .WhereIf(createdOnTimeMax.HasValue, e => e.CreatedOnTime <= createdOnTimeMax!.Value)
                .WhereIf(rewardPointType.HasValue, e => e.RewardPointType == rewardPointType);
        }
    }
}
