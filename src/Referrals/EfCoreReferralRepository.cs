/*
 * Reads Referral rows through Entity Framework Core, either as bare entities or paired with their
 * Student and ReferralCategory by left joins. Each list and count method builds an IQueryable and
 * narrows it with an ApplyFilter overload. Each optional argument of that overload adds one
 * condition, and only when it is supplied. The lists then sort by a Dynamic LINQ string and page
 * with skip and take, so each call reaches the database once. The joined shape comes from
 * GetQueryForNavigationPropertiesAsync and is shared by the single lookup, the joined list and the
 * count, so those three see the same rows for the same filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;
namespace Zaltavan.School.Referrals
{
    /// <summary>
    /// Takes the generic Referral operations keyed by Guid from the ABP EF Core base repository and
    /// adds the filtered and joined queries below for IReferralRepository.
    /// </summary>
    public class EfCoreReferralRepository : EfCoreRepository<SchoolDbContext, Referral, Guid>, IReferralRepository
    {
        /// <summary>
        /// Hands the provider to the base repository, which supplies the DbContext and DbSet behind
        /// GetDbSetAsync, GetDbContextAsync and GetQueryableAsync.
        /// </summary>
        public EfCoreReferralRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Looks up one referral by id together with its student and category, using the same
        /// joined query as the list and count methods.
        /// </summary>
        public async Task<ReferralWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id,
            CancellationToken cancellationToken = default)
        {
            // FirstOrDefaultAsync yields null when no referral has this id. GetCancellationToken
            // falls back to the ambient token when the caller passes none.
            return await (await GetQueryForNavigationPropertiesAsync()).FirstOrDefaultAsync(e => e.Referral.Id == id,
                GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Returns one sorted page of referrals with their joined student and category. Every
        /// filter argument left null is skipped, and with the defaults the whole table comes back
        /// in default order.
        /// </summary>
        public async Task<List<ReferralWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
            string? filterText = null,
            string? keyResult = null,
            int? progressInitialValueMin = null,
            int? progressInitialValueMax = null,
            int? progressCurrentValueMin = null,
            int? progressCurrentValueMax = null,
            int? progressTargetValueMin = null,
            int? progressTargetValueMax = null,
            ProgressStatus? progressState = null,
            double? proportionMin = null,
            double? proportionMax = null,
            double? pointMin = null,
            double? pointMax = null,
            decimal? basicAmountMin = null,
            decimal? basicAmountMax = null,
            Guid? referrerId = null,
            string? referralName = null,
            ReferralType? referralType = null,
            SettlementStatus? settlementState = null,
            Guid? studentId = null,
            Guid? appUserId = null,
            Guid? referralCategoryId = null,
            DateTime? creationTimeMin = null,
            DateTime? creationTimeMax = null,
            string? sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // The joined query is needed here because the student and category filters read the
            // joined members, not just the referral.
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, keyResult, progressInitialValueMin, progressInitialValueMax,
                progressCurrentValueMin, progressCurrentValueMax, progressTargetValueMin, progressTargetValueMax,
                progressState, proportionMin, proportionMax, pointMin, pointMax, basicAmountMin, basicAmountMax,
                referrerId, referralName, referralType, settlementState, studentId, appUserId, referralCategoryId,
                creationTimeMin, creationTimeMax);
            // The sorting string is parsed by Dynamic LINQ against
            // ReferralWithNavigationProperties, so a caller's string must name its members, for
            // example "Referral.ReferralName desc". A null, empty or blank string uses the default
            // from ReferralConsts, requested with true here, while GetListAsync passes false.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ReferralConsts.GetDefaultSorting(true) : sorting);
            // PageBy applies skip then take after ordering. With skipCount 20 and maxResultCount
            // 10 it returns rows 21 to 30 of the sorted result. The default int.MaxValue takes
            // everything after the skipped rows.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Builds, but does not run, the query that pairs each referral with its student and
        /// category. Callers compose filters, sorting and paging on top before materializing it.
        /// </summary>
        protected virtual async Task<IQueryable<ReferralWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            // Each join...into followed by DefaultIfEmpty is the LINQ form of a left outer join. A
            // referral whose StudentId or ReferralCategoryId matches no row still appears, with
            // Student or ReferralCategory set to null.
            return from referral in (await GetDbSetAsync())
                   join student in (await GetDbContextAsync()).Students on referral.StudentId equals student.Id into students
                   from student in students.DefaultIfEmpty()
                   join referralCategory in (await GetDbContextAsync()).ReferralCategories on referral.ReferralCategoryId equals referralCategory.Id into referralCategories
                   from referralCategory in referralCategories.DefaultIfEmpty()
                   select new ReferralWithNavigationProperties
                   {
                       Referral = referral,
                       Student = student,
                       ReferralCategory = referralCategory
                   };
        }

        /// <summary>
        /// Adds the filter conditions for the joined shape. It returns the composed query without
        /// executing it, so sorting and paging can follow.
        /// </summary>
        protected virtual IQueryable<ReferralWithNavigationProperties> ApplyFilter(
            IQueryable<ReferralWithNavigationProperties> query,
            string? filterText,
            string? keyResult = null,
            int? progressInitialValueMin = null,
            int? progressInitialValueMax = null,
            int? progressCurrentValueMin = null,
            int? progressCurrentValueMax = null,
            int? progressTargetValueMin = null,
            int? progressTargetValueMax = null,
            ProgressStatus? progressState = null,
            double? proportionMin = null,
            double? proportionMax = null,
            double? pointMin = null,
            double? pointMax = null,
            decimal? basicAmountMin = null,
            decimal? basicAmountMax = null,
            Guid? referrerId = null,
            string? referralName = null,
            ReferralType? referralType = null,
            SettlementStatus? settlementState = null,
            Guid? studentId = null,
            Guid? appUserId = null,
            Guid? referralCategoryId = null,
            DateTime? creationTimeMin = null,
            DateTime? creationTimeMax = null)
        {
            // WhereIf adds its Where only when the first argument is true, so null numbers and
            // null or blank strings leave the query unchanged. filterText matches a substring of
            // either KeyResult or ReferralName. Min and Max bounds are inclusive:
            // ProgressCurrentValue 10 to 20 keeps both 10 and 20. studentId, appUserId and
            // referralCategoryId are ignored when null or Guid.Empty. referrerId is compared only
            // with default, which is null for Guid?, so Guid.Empty still keeps only referrals with
            // an empty ReferrerId. The student and category tests require a joined row, dropping
            // referrals whose join found nothing.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Referral.KeyResult.Contains(filterText!) || e.Referral.ReferralName.Contains(filterText!))
                .WhereIf(!string.IsNullOrWhiteSpace(keyResult), e => e.Referral.KeyResult.Contains(keyResult!))
                .WhereIf(progressInitialValueMin.HasValue, e => e.Referral.ProgressInitialValue >= progressInitialValueMin!.Value)
                .WhereIf(progressInitialValueMax.HasValue, e => e.Referral.ProgressInitialValue <= progressInitialValueMax!.Value)
                .WhereIf(progressCurrentValueMin.HasValue, e => e.Referral.ProgressCurrentValue >= progressCurrentValueMin!.Value)
                .WhereIf(progressCurrentValueMax.HasValue, e => e.Referral.ProgressCurrentValue <= progressCurrentValueMax!.Value)
                .WhereIf(progressTargetValueMin.HasValue, e => e.Referral.ProgressTargetValue >= progressTargetValueMin!.Value)
                .WhereIf(progressTargetValueMax.HasValue, e => e.Referral.ProgressTargetValue <= progressTargetValueMax!.Value)
                .WhereIf(progressState.HasValue, e => e.Referral.ProgressState == progressState)
                .WhereIf(proportionMin.HasValue, e => e.Referral.Proportion >= proportionMin!.Value)
                .WhereIf(proportionMax.HasValue, e => e.Referral.Proportion <= proportionMax!.Value)
                .WhereIf(pointMin.HasValue, e => e.Referral.Point >= pointMin!.Value)
                .WhereIf(pointMax.HasValue, e => e.Referral.Point <= pointMax!.Value)
                .WhereIf(basicAmountMin.HasValue, e => e.Referral.BasicAmount >= basicAmountMin!.Value)
                .WhereIf(basicAmountMax.HasValue, e => e.Referral.BasicAmount <= basicAmountMax!.Value)
                .WhereIf(referrerId != default, e => e.Referral.ReferrerId == referrerId)
                .WhereIf(!string.IsNullOrWhiteSpace(referralName), e => e.Referral.ReferralName.Contains(referralName!))
                .WhereIf(referralType.HasValue, e => e.Referral.ReferralType == referralType)
                .WhereIf(settlementState.HasValue, e => e.Referral.SettlementState == settlementState)
                .WhereIf(studentId != default && studentId != Guid.Empty, e => e.Student != null && e.Student.Id == studentId)
                .WhereIf(appUserId != default && appUserId != Guid.Empty, e => e.Referral.AppUserId == appUserId)
                .WhereIf(referralCategoryId != default && referralCategoryId != Guid.Empty, e => e.ReferralCategory != null && e.ReferralCategory.Id == referralCategoryId)
                .WhereIf(creationTimeMin.HasValue, e => e.Referral.CreationTime >= creationTimeMin!.Value)
                .WhereIf(creationTimeMax.HasValue, e => e.Referral.CreationTime <= creationTimeMax!.Value);
        }

        /// <summary>
        /// Returns one sorted page of bare Referral entities with no joins. It accepts no student,
        /// app user or category arguments, so callers needing those filters must use
        /// GetListWithNavigationPropertiesAsync.
        /// </summary>
        public async Task<List<Referral>> GetListAsync(
            string? filterText = null,
            string? keyResult = null,
            int? progressInitialValueMin = null,
            int? progressInitialValueMax = null,
            int? progressCurrentValueMin = null,
            int? progressCurrentValueMax = null,
            int? progressTargetValueMin = null,
            int? progressTargetValueMax = null,
            ProgressStatus? progressState = null,
            double? proportionMin = null,
            double? proportionMax = null,
            double? pointMin = null,
            double? pointMax = null,
            decimal? basicAmountMin = null,
            decimal? basicAmountMax = null,
            Guid? referrerId = null,
            string? referralName = null,
            ReferralType? referralType = null,
            SettlementStatus? settlementState = null,
            DateTime? creationTimeMin = null,
            DateTime? creationTimeMax = null,
            string? sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // Because GetQueryableAsync yields IQueryable<Referral>, this call binds to the entity
            // overload of ApplyFilter rather than the joined one.
            var query = ApplyFilter((await GetQueryableAsync()), filterText, keyResult, progressInitialValueMin, progressInitialValueMax, progressCurrentValueMin, progressCurrentValueMax, progressTargetValueMin, progressTargetValueMax, progressState, proportionMin, proportionMax, pointMin, pointMax, basicAmountMin, basicAmountMax, referrerId, referralName, referralType, settlementState, creationTimeMin, creationTimeMax);
            // Here the sorting string is resolved against Referral's own members, and the default
            // comes from ReferralConsts with false.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ReferralConsts.GetDefaultSorting(false) : sorting!);
            // Paging works as in the joined list: skip first, then take up to maxResultCount rows
            // from the sorted result.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Filters bare entities with the same conditions, bounds and null handling as the joined
        /// overload, minus the student, app user and category tests.
        /// </summary>
        protected virtual IQueryable<Referral> ApplyFilter(
            IQueryable<Referral> query,
            string? filterText,
            string? keyResult = null,
            int? progressInitialValueMin = null,
            int? progressInitialValueMax = null,
            int? progressCurrentValueMin = null,
            int? progressCurrentValueMax = null,
            int? progressTargetValueMin = null,
            int? progressTargetValueMax = null,
            ProgressStatus? progressState = null,
            double? proportionMin = null,
            double? proportionMax = null,
            double? pointMin = null,
            double? pointMax = null,
            decimal? basicAmountMin = null,
            decimal? basicAmountMax = null,
            Guid? referrerId = null,
            string? referralName = null,
            ReferralType? referralType = null,
            SettlementStatus? settlementState = null,
            DateTime? creationTimeMin = null,
            DateTime? creationTimeMax = null)
        {
            // Conditions test the entity's members directly. referrerId is again compared only
            // with null, so a Guid.Empty value still filters.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.KeyResult.Contains(filterText!) || e.ReferralName.Contains(filterText!))
                .WhereIf(!string.IsNullOrWhiteSpace(keyResult), e => e.KeyResult.Contains(keyResult!))
                .WhereIf(progressInitialValueMin.HasValue, e => e.ProgressInitialValue >= progressInitialValueMin!.Value)
                .WhereIf(progressInitialValueMax.HasValue, e => e.ProgressInitialValue <= progressInitialValueMax!.Value)
                .WhereIf(progressCurrentValueMin.HasValue, e => e.ProgressCurrentValue >= progressCurrentValueMin!.Value)
                .WhereIf(progressCurrentValueMax.HasValue, e => e.ProgressCurrentValue <= progressCurrentValueMax!.Value)
                .WhereIf(progressTargetValueMin.HasValue, e => e.ProgressTargetValue >= progressTargetValueMin!.Value)
                .WhereIf(progressTargetValueMax.HasValue, e => e.ProgressTargetValue <= progressTargetValueMax!.Value)
                .WhereIf(progressState.HasValue, e => e.ProgressState == progressState)
                .WhereIf(proportionMin.HasValue, e => e.Proportion >= proportionMin!.Value)
                .WhereIf(proportionMax.HasValue, e => e.Proportion <= proportionMax!.Value)
                .WhereIf(pointMin.HasValue, e => e.Point >= pointMin!.Value)
                .WhereIf(pointMax.HasValue, e => e.Point <= pointMax!.Value)
                .WhereIf(basicAmountMin.HasValue, e => e.BasicAmount >= basicAmountMin!.Value)
                .WhereIf(basicAmountMax.HasValue, e => e.BasicAmount <= basicAmountMax!.Value)
                .WhereIf(referrerId != default, e => e.ReferrerId == referrerId)
                .WhereIf(!string.IsNullOrWhiteSpace(referralName), e => e.ReferralName.Contains(referralName!))
                .WhereIf(referralType.HasValue, e => e.ReferralType == referralType)
                .WhereIf(settlementState.HasValue, e => e.SettlementState == settlementState)
                .WhereIf(creationTimeMin.HasValue, e => e.CreationTime >= creationTimeMin!.Value)
                .WhereIf(creationTimeMax.HasValue, e => e.CreationTime <= creationTimeMax!.Value);
        }

        /// <summary>
        /// Counts referrals matching the same filters as GetListWithNavigationPropertiesAsync,
        /// without sorting or paging. Its result is the total behind that method's pages for the
        /// same arguments.
        /// </summary>
        public async Task<long> GetCountAsync(
            string? filterText = null,
            string? keyResult = null,
            int? progressInitialValueMin = null,
            int? progressInitialValueMax = null,
            int? progressCurrentValueMin = null,
            int? progressCurrentValueMax = null,
            int? progressTargetValueMin = null,
            int? progressTargetValueMax = null,
            ProgressStatus? progressState = null,
            double? proportionMin = null,
            double? proportionMax = null,
            double? pointMin = null,
            double? pointMax = null,
            decimal? basicAmountMin = null,
            decimal? basicAmountMax = null,
            Guid? referrerId = null,
            string? referralName = null,
            ReferralType? referralType = null,
            SettlementStatus? settlementState = null,
            Guid? studentId = null,
            Guid? appUserId = null,
            Guid? referralCategoryId = null,
            DateTime? creationTimeMin = null,
            DateTime? creationTimeMax = null,
            CancellationToken cancellationToken = default)
        {
            // Counting over the joined query keeps the student and category filters, and the rows
            // they drop, identical to the joined list.
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, keyResult, progressInitialValueMin, progressInitialValueMax,
                progressCurrentValueMin, progressCurrentValueMax, progressTargetValueMin, progressTargetValueMax,
                progressState, proportionMin, proportionMax, pointMin, pointMax, basicAmountMin, basicAmountMax,
                referrerId, referralName, referralType, settlementState, studentId, appUserId, referralCategoryId,
                creationTimeMin, creationTimeMax);
            // LongCountAsync runs the count in the database and returns it as a long.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }
    }
}
