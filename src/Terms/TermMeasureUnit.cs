/*
 * Tenant-scoped unit that Term.TermMeasureUnitId can point at, with a name, display name,
 * description and display order.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Terms;

public class TermMeasureUnit : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string DisplayName { get; set; }

    public virtual string Description { get; set; }

    public virtual int DisplayOrder { get; set; }
}
