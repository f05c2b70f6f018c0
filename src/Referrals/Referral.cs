/*
 * Defines the tenant-scoped referral record. It holds a key result with initial, current and
 * target progress values, proportion, points and a basic amount. It also holds the referrer, type
 * and settlement state, and links to a student, an app user and a category. CreationAuditedEntity
 * supplies the creation time that the repository's creationTime filters refer to.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Referrals;

public class Referral : CreationAuditedEntity<Guid>, IMultiTenant
{
    /// <summary>
    /// Under ABP multi-tenancy a null TenantId marks a host-level record rather than one owned by a
    /// tenant.
    /// </summary>
    public virtual Guid? TenantId { get; set; }

    public virtual string KeyResult { get; set; }

    public virtual int ProgressInitialValue { get; set; }

    public virtual int ProgressCurrentValue { get; set; }

    public virtual int ProgressTargetValue { get; set; }

    public virtual ProgressStatus ProgressState { get; set; }

    public virtual double Proportion { get; set; }

    public virtual double Point { get; set; }

    public virtual decimal BasicAmount { get; set; }

    public virtual Guid ReferrerId { get; set; }

    public virtual string ReferralName { get; set; }

    public virtual ReferralType ReferralType { get; set; }

    public virtual SettlementStatus SettlementState { get; set; }

    /// <summary>
    /// Nullable, unlike the required AppUserId, so a referral need not be tied to a student.
    /// </summary>
    public virtual Guid? StudentId { get; set; }

    public virtual Guid AppUserId { get; set; }

    /// <summary>
    /// Nullable, so a referral may exist without a category.
    /// </summary>
    public virtual Guid? ReferralCategoryId { get; set; }
}
