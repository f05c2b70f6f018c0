/*
 * Defines a tenant-scoped school unit that holds a short name, a full name, a description and a
 * display position, with no links to other entities.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Schools;

public class SchoolUnit : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string FullName { get; set; }

    public virtual string Description { get; set; }

    public virtual int DisplayOrder { get; set; }
}
