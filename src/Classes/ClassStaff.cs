/*
 * Tenant-scoped link between a class and a staff member, with adviser, head-teacher and assistant
 * flags, a subject Guid, a description and a display order.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.Staffs;

namespace Zaltavan.School.Classes;

public class ClassStaff : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual Guid ClassId { get; set; }

    public virtual Guid StaffId { get; set; }

    public virtual bool IsClassAdviser { get; set; }

    public virtual bool IsHeadTeacher { get; set; }

    public virtual bool IsAssistantTeacher { get; set; }

    public virtual string Description { get; set; }

    public virtual int DisplayOrder { get; set; }

    public virtual Guid SubjectId { get; set; }

    /// <summary>
    /// These navigations match ClassId and StaffId, so queries can load the class and the staff
    /// member together with the link.
    /// </summary>
    public virtual Class Class { get; set; }

    public virtual Staff Staff { get; set; }
}
