/*
 * Defines a tenant-scoped reward point history entry. It records the points, the resulting
 * balance, the amount used, a message, an end date, valid points, a related order, its own
 * creation time, its type and the owning app user.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.RewardPoints;

public class RewardPointsHistory : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual int Points { get; set; }

    public virtual int PointsBalance { get; set; }

    public virtual decimal UsedAmount { get; set; }

    public virtual string Message { get; set; }

    public virtual DateTime EndDate { get; set; }

    public virtual int ValidPoints { get; set; }

    public virtual Guid RelatedOrderId { get; set; }

    /// <summary>
    /// A plain property rather than an audited base class, so it holds whatever value the entry is
    /// given.
    /// </summary>
    public virtual DateTime CreatedOnTime { get; set; }

    public virtual RewardPointType RewardPointType { get; set; }

    public virtual Guid AppUserId { get; set; }
}
