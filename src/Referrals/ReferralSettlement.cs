/*
 * Defines a tenant-scoped settlement with an amount, the amount refunded, a payment state, payment
 * method and paid time. It may link to a Referral and holds the notes recorded against it.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Referrals;

public class ReferralSettlement : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string SettlementNumber { get; set; }

    public virtual decimal SettlementAmount { get; set; }

    public virtual decimal RefundedAmount { get; set; }

    public virtual PaymentStatus PaymentState { get; set; }

    public virtual Guid PaymentMethodId { get; set; }

    public virtual DateTime PaidTime { get; set; }

    public virtual string Description { get; set; }

    /// <summary>
    /// Nullable, so a settlement can exist without a referral.
    /// </summary>
    public virtual Guid? ReferralId { get; set; }

    /// <summary>
    /// The notes whose ReferralSettlementId points back to this settlement.
    /// </summary>
    public virtual ICollection<ReferralSettlementNote> ReferralSettlementNotes { get; set; }
}
