/*
 * Tenant-scoped entity that belongs to one Follow through the required FollowId and the Follow
 * navigation; ParentId is an optional Guid with no database constraint.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Follows;

public class Comment : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Title { get; set; }

    public virtual string Content { get; set; }

    public virtual Guid? ParentId { get; set; }

    public virtual Guid FollowId { get; set; }

    public virtual Follow Follow { get; set; }
}
