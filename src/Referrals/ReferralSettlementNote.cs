/*
 * Defines a tenant-scoped text note that belongs to exactly one ReferralSettlement through a
 * required id and navigation property.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Referrals;

public class ReferralSettlementNote : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Note { get; set; }

    /// <summary>
    /// Not nullable, so every note must name a settlement.
    /// </summary>
    public virtual Guid ReferralSettlementId { get; set; }

    public virtual ReferralSettlement ReferralSettlement { get; set; }
}
