/*
 * Defines a tenant-scoped school grade that holds a name, a description, Stage and Group strings,
 * and an integer ProcessSequence, with no links to other entities.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.SchoolGrades;

public class SchoolGrade : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Description { get; set; }

    public virtual string Stage { get; set; }

    public virtual string Group { get; set; }

    public virtual int ProcessSequence { get; set; }
}
