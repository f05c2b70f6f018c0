/*
 * Declares the query contract for Referral records. It extends the generic ABP repository with
 * filtered, sorted and paged searches. One search returns bare referrals. Another returns each
 * referral joined with its student and category. A count takes the same filters as the joined
 * search, minus sorting and paging, so a paged screen can call the joined list for one page and
 * the count for the total.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Referrals;

/// <summary>
/// Implementations add these searches on top of the base create, read, update and delete operations
/// for Referral keyed by Guid.
/// </summary>
public interface IReferralRepository : IRepository<Referral, Guid>
{
    /// <summary>
    /// Returns one referral by id with its Student and ReferralCategory placed alongside it in a
    /// ReferralWithNavigationProperties wrapper.
    /// </summary>
    Task<ReferralWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Every filter defaults to null. maxResultCount defaults to int.MaxValue and skipCount to 0,
    /// so a call that gives no paging arguments asks for every match from the first row. The same
    /// filter list, up to creationTimeMax, is repeated in GetCountAsync.
    /// </summary>
    Task<List<ReferralWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the joined search's filters except studentId, appUserId and referralCategoryId, and
    /// returns plain Referral entities without their related records.
    /// </summary>
    Task<List<Referral>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Accepts exactly the filter set of GetListWithNavigationPropertiesAsync without sorting or
    /// paging, so passing the same filters to both keeps a page and its total in step.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
