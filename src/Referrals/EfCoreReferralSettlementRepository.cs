/*
 * Provides Entity Framework Core queries over referral settlements: a lookup by id, filtered,
 * sorted and paged lists, and a filtered count. Queries start from one of two bases: the plain
 * settlement set, or a projection that left-joins each settlement to its referral. Each base has
 * its own ApplyFilter overload with the same criteria, and only the joined overload can filter by
 * referral. The list methods build a base, filter it, order it with a runtime sort string and then
 * page it, while the count filters the joined base without ordering or paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using EasyAbp.FileManagement.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
namespace Zaltavan.School.Referrals;

/// <summary>
/// Basic create, read, update and delete operations for Guid-keyed settlements come from
/// EfCoreRepository; the query methods below are added on top.
/// </summary>
public class EfCoreReferralSettlementRepository : EfCoreRepository<SchoolDbContext, ReferralSettlement, Guid>, IReferralSettlementRepository
{
    public EfCoreReferralSettlementRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    public async Task<ReferralSettlementWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
    {
        // Returns null when no settlement has the given id, because FirstOrDefaultAsync yields the
        // default for an empty result.
        return await (await GetQueryForNavigationPropertiesAsync()).FirstOrDefaultAsync(e => e.ReferralSettlement.Id == id, GetCancellationToken(cancellationToken));
    }

    public async Task<List<ReferralSettlementWithNavigationProperties>> GetListWithNavigationPropertiesAsync(string filterText = null, string settlementNumber = null, decimal? settlementAmountMin = null, decimal? settlementAmountMax = null, decimal? refundedAmountMin = null, decimal? refundedAmountMax = null, PaymentStatus? paymentState = null, Guid? paymentMethodId = null, DateTime? paidTimeMin = null, DateTime? paidTimeMax = null, string description = null, Guid? referralId = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, settlementNumber, settlementAmountMin, settlementAmountMax, refundedAmountMin, refundedAmountMax, paymentState, paymentMethodId, paidTimeMin, paidTimeMax, description, referralId);
        // System.Linq.Dynamic.Core parses the sort string at runtime against
        // ReferralSettlementWithNavigationProperties, so a caller's sort must use that type's
        // member paths. A blank or whitespace sort falls back to the default built with true.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ReferralSettlementConsts.GetDefaultSorting(true) : sorting);
        // PageBy skips skipCount rows and then takes maxResultCount rows. For example, skip 20 and
        // max 10 returns rows 21 to 30 of the sorted result, and the defaults (0 and int.MaxValue)
        // return every matching row.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    protected virtual async Task<IQueryable<ReferralSettlementWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        // The join, the into clause and DefaultIfEmpty together form a left outer join. A
        // settlement whose ReferralId matches no referral still appears, with Referral set to
        // null.
        return from referralSettlement in (await GetDbSetAsync())
               join referral in (await GetDbContextAsync()).Referrals on referralSettlement.ReferralId equals referral.Id into referrals
               from referral in referrals.DefaultIfEmpty()
               select new ReferralSettlementWithNavigationProperties
               {
                   ReferralSettlement = referralSettlement,
                   Referral = referral
               };
    }

    protected virtual IQueryable<ReferralSettlementWithNavigationProperties> ApplyFilter(
        IQueryable<ReferralSettlementWithNavigationProperties> query,
        string filterText,
        string settlementNumber = null,
        decimal? settlementAmountMin = null,
        decimal? settlementAmountMax = null,
        decimal? refundedAmountMin = null,
        decimal? refundedAmountMax = null,
        PaymentStatus? paymentState = null,
        Guid? paymentMethodId = null,
        DateTime? paidTimeMin = null,
        DateTime? paidTimeMax = null,
        string description = null,
        Guid? referralId = null)
    {
        // Each WhereIf adds its predicate only when its condition is true, and every added
        // predicate is combined with AND. Whitespace-only strings count as absent. filterText
        // matches a substring of either SettlementNumber or Description. Min and max bounds are
        // inclusive: min 100 and max 200 keep amounts of 100 and 200. The referral filter is
        // skipped when referralId is null or Guid.Empty; when it applies, the Referral != null
        // check also excludes rows that have no joined referral.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.ReferralSettlement.SettlementNumber.Contains(filterText) || e.ReferralSettlement.Description.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(settlementNumber), e => e.ReferralSettlement.SettlementNumber.Contains(settlementNumber))
            .WhereIf(settlementAmountMin.HasValue, e => e.ReferralSettlement.SettlementAmount >= settlementAmountMin.Value)
            .WhereIf(settlementAmountMax.HasValue, e => e.ReferralSettlement.SettlementAmount <= settlementAmountMax.Value)
            .WhereIf(refundedAmountMin.HasValue, e => e.ReferralSettlement.RefundedAmount >= refundedAmountMin.Value)
            .WhereIf(refundedAmountMax.HasValue, e => e.ReferralSettlement.RefundedAmount <= refundedAmountMax.Value)
            .WhereIf(paymentState.HasValue, e => e.ReferralSettlement.PaymentState == paymentState)
            .WhereIf(paymentMethodId.HasValue, e => e.ReferralSettlement.PaymentMethodId == paymentMethodId)
            .WhereIf(paidTimeMin.HasValue, e => e.ReferralSettlement.PaidTime >= paidTimeMin.Value)
            .WhereIf(paidTimeMax.HasValue, e => e.ReferralSettlement.PaidTime <= paidTimeMax.Value)
            .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.ReferralSettlement.Description.Contains(description))
            .WhereIf(referralId.HasValue && referralId.Value != default, e => e.Referral != null && e.Referral.Id == referralId);
    }

    public async Task<List<ReferralSettlement>> GetListAsync(string filterText = null, string settlementNumber = null, decimal? settlementAmountMin = null, decimal? settlementAmountMax = null, decimal? refundedAmountMin = null, decimal? refundedAmountMax = null, PaymentStatus? paymentState = null, Guid? paymentMethodId = null, DateTime? paidTimeMin = null, DateTime? paidTimeMax = null, string description = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
    {
        // Passing the plain settlement queryable selects the ReferralSettlement overload of
        // ApplyFilter. This path has no join, so it offers no referralId filter.
        var query = ApplyFilter((await GetQueryableAsync()), filterText, settlementNumber, settlementAmountMin, settlementAmountMax, refundedAmountMin, refundedAmountMax, paymentState, paymentMethodId, paidTimeMin, paidTimeMax, description);
        // Here the sort string is resolved against ReferralSettlement members directly, and the
        // blank fallback uses the default built with false.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ReferralSettlementConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    public async Task<long> GetCountAsync(string filterText = null, string settlementNumber = null, decimal? settlementAmountMin = null, decimal? settlementAmountMax = null, decimal? refundedAmountMin = null, decimal? refundedAmountMax = null, PaymentStatus? paymentState = null, Guid? paymentMethodId = null, DateTime? paidTimeMin = null, DateTime? paidTimeMax = null, string description = null, Guid? referralId = null, CancellationToken cancellationToken = default)
    {
        // Uses the same joined base and filter arguments as GetListWithNavigationPropertiesAsync,
        // so the result is that listing's total before paging. The count is returned as a long.
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, settlementNumber, settlementAmountMin, settlementAmountMax, refundedAmountMin, refundedAmountMax, paymentState, paymentMethodId, paidTimeMin, paidTimeMax, description, referralId);
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Applies the same criteria as the joined overload to bare settlement entities, addressing
    /// fields directly instead of through ReferralSettlement, and has no referral criterion.
    /// </summary>
    protected virtual IQueryable<ReferralSettlement> ApplyFilter(
        IQueryable<ReferralSettlement> query,
        string filterText,
        string settlementNumber = null,
        decimal? settlementAmountMin = null,
        decimal? settlementAmountMax = null,
        decimal? refundedAmountMin = null,
        decimal? refundedAmountMax = null,
        PaymentStatus? paymentState = null,
        Guid? paymentMethodId = null,
        DateTime? paidTimeMin = null,
        DateTime? paidTimeMax = null,
        string description = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.SettlementNumber.Contains(filterText) || e.Description.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(settlementNumber), e => e.SettlementNumber.Contains(settlementNumber))
            .WhereIf(settlementAmountMin.HasValue, e => e.SettlementAmount >= settlementAmountMin.Value)
            .WhereIf(settlementAmountMax.HasValue, e => e.SettlementAmount <= settlementAmountMax.Value)
            .WhereIf(refundedAmountMin.HasValue, e => e.RefundedAmount >= refundedAmountMin.Value)
            .WhereIf(refundedAmountMax.HasValue, e => e.RefundedAmount <= refundedAmountMax.Value)
            .WhereIf(paymentState.HasValue, e => e.PaymentState == paymentState)
            .WhereIf(paymentMethodId.HasValue, e => e.PaymentMethodId == paymentMethodId)
            .WhereIf(paidTimeMin.HasValue, e => e.PaidTime >= paidTimeMin.Value)
            .WhereIf(paidTimeMax.HasValue, e => e.PaidTime <= paidTimeMax.Value)
            .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Description.Contains(description));
    }
}
