/*
 * Declares the queries for ReferralSettlement records. Settlements can be fetched singly or in
 * filtered pages joined with their Referral, or listed bare. They can also be counted with the
 * joined search's filters. Payment state, payment method, paid-time range and amount ranges are
 * the main criteria.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Referrals;

public interface IReferralSettlementRepository : IRepository<ReferralSettlement, Guid>
{
    /// <summary>
    /// Returns one settlement by id with its Referral held alongside it in a
    /// ReferralSettlementWithNavigationProperties wrapper.
    /// </summary>
    Task<ReferralSettlementWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Every filter defaults to null and paging defaults to int.MaxValue rows from offset 0.
    /// referralId is accepted here and in GetCountAsync but not in GetListAsync.
    /// </summary>
    Task<List<ReferralSettlementWithNavigationProperties>> GetListWithNavigationPropertiesAsync(string filterText = null, string settlementNumber = null, decimal? settlementAmountMin = null, decimal? settlementAmountMax = null, decimal? refundedAmountMin = null, decimal? refundedAmountMax = null, PaymentStatus? paymentState = null, Guid? paymentMethodId = null, DateTime? paidTimeMin = null, DateTime? paidTimeMax = null, string description = null, Guid? referralId = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default);

    /// <summary>
    /// Same criteria as the joined search except referralId, returning plain ReferralSettlement
    /// entities.
    /// </summary>
    Task<List<ReferralSettlement>> GetListAsync(string filterText = null, string settlementNumber = null, decimal? settlementAmountMin = null, decimal? settlementAmountMax = null, decimal? refundedAmountMin = null, decimal? refundedAmountMax = null, PaymentStatus? paymentState = null, Guid? paymentMethodId = null, DateTime? paidTimeMin = null, DateTime? paidTimeMax = null, string description = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default);

    /// <summary>
    /// Mirrors the joined search's filters without sorting or paging, so a page and its total are
    /// computed over the same criteria.
    /// </summary>
    Task<long> GetCountAsync(string filterText = null, string settlementNumber = null, decimal? settlementAmountMin = null, decimal? settlementAmountMax = null, decimal? refundedAmountMin = null, decimal? refundedAmountMax = null, PaymentStatus? paymentState = null, Guid? paymentMethodId = null, DateTime? paidTimeMin = null, DateTime? paidTimeMax = null, string description = null, Guid? referralId = null, CancellationToken cancellationToken = default);
}
