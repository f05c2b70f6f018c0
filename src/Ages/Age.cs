/*
 * Tenant-scoped entity with a Guid key that pairs a Name with an integer Value.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Ages;

public class Age : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual int Value { get; set; }
}
