/*
 * Tenant-scoped lookup row that Follow.FollowStatusId can point at, with a pre-selected flag and a
 * display order.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Follows;

public class FollowStatus : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual bool IsPreSelected { get; set; }

    public virtual int DisplayOrder { get; set; }
}
