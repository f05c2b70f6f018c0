/*
 * Defines a tenant-scoped referral category with naming fields, a code and description, the
 * ReferralType it applies to, an active flag and an ordering value.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Referrals;

public class ReferralCategory : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Alias { get; set; }

    public virtual string DisplayName { get; set; }

    public virtual string Code { get; set; }

    public virtual string Description { get; set; }

    public virtual ReferralType ReferralType { get; set; }

    public virtual bool IsActive { get; set; }

    /// <summary>
    /// An integer sort position for displaying categories.
    /// </summary>
    public virtual int DisplayOrder { get; set; }
}
