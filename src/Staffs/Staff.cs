/*
 * Defines a tenant-scoped staff member. It holds name parts, a serial number, a gender, contact
 * and ID numbers, onboarding and departure dates, and a quit flag. It has optional links to a Job
 * and an AppUser, and it has a collection of ClassStaff rows.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.Classes;
using Zaltavan.School.Common;

namespace Zaltavan.School.Staffs;

public class Staff : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Surname { get; set; }

    public virtual string FullName { get; set; }

    public virtual string SerialNumber { get; set; }

    public virtual Gender Gender { get; set; }

    public virtual string PhoneNumber { get; set; }

    public virtual string IDNumber { get; set; }

    public virtual DateTime OnboardDate { get; set; }

    /// <summary>
    /// This is a non-nullable DateTime, so it always holds some value even for a staff member who
    /// has not left, and IsQuit is kept as a separate flag.
    /// </summary>
    public virtual DateTime DepartureDate { get; set; }

    public virtual bool IsQuit { get; set; }

    /// <summary>
    /// Both ids are nullable, so a staff member may have no job and no user account.
    /// </summary>
    public virtual Guid? JobId { get; set; }

    public virtual Guid? AppUserId { get; set; }

    public virtual ICollection<ClassStaff> ClassStaffs { get; set; }
}
