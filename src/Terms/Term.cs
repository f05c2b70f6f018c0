/*
 * Tenant-scoped term definition with names, a code, an integer Period, a TermType, a display order
 * and an optional link to a TermMeasureUnit.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Terms;

public class Term : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string DisplayName { get; set; }

    public virtual string Description { get; set; }

    public virtual string Code { get; set; }

    public virtual int Period { get; set; }

    public virtual TermType TermType { get; set; }

    public virtual int DisplayOrder { get; set; }

    public virtual Guid? TermMeasureUnitId { get; set; }
}
