/*
 * Tenant-scoped grade entity stored in SchoolGrades, where Name is required and limited to 128
 * characters and BeginTime and EndTime are non-null.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Grades;

public class Grade : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Code { get; set; }

    public virtual string Description { get; set; }

    public virtual DateTime BeginTime { get; set; }

    public virtual DateTime EndTime { get; set; }

    public virtual string DisplayName { get; set; }
}
