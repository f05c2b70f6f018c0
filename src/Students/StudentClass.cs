/*
 * Links one student to one class as a tenant-scoped row with its own Guid Id. It records when and
 * why the student joined and left, whether this is the major class, whether the row is active, and
 * a display order.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.Classes;

namespace Zaltavan.School.Students;

public class StudentClass : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual Guid StudentId { get; set; }

    public virtual Guid ClassId { get; set; }

    public virtual bool IsMajor { get; set; }

    public virtual DateTime CheckInDate { get; set; }

    public virtual string CheckInReason { get; set; }

    public virtual DateTime CheckOutDate { get; set; }

    public virtual string CheckOutReason { get; set; }

    public virtual string Description { get; set; }

    public virtual bool IsActive { get; set; }

    public virtual int DisplayOrder { get; set; }

    public virtual Student Student { get; set; }

    public virtual Class Class { get; set; }
}
