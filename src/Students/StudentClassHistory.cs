/*
 * Tenant-scoped log entry for one class change of one student. It records which class, when, why,
 * and whether the change was a check-in, check-out or transfer, with navigations to both the
 * student and the class.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.Classes;

namespace Zaltavan.School.Students;

public class StudentClassHistory : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual Guid StudentId { get; set; }

    public virtual Guid ClassId { get; set; }

    public virtual string Reason { get; set; }

    public virtual DateTime ChangedTime { get; set; }

    public virtual StudentClassChangeType ChangeType { get; set; }

    public virtual Student Student { get; set; }

    public virtual Class Class { get; set; }
}
