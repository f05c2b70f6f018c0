/*
 * Tenant-scoped class holding a name, code, display name, description, active flag, display order
 * and an optional category. It also holds collections of its staff links, its student histories
 * and its student memberships.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.Students;

namespace Zaltavan.School.Classes;

public class Class : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Code { get; set; }

    public virtual string DisplayName { get; set; }

    public virtual string Description { get; set; }

    public virtual bool IsActive { get; set; }

    public virtual int DisplayOrder { get; set; }

    /// <summary>
    /// Nullable, so a class may have no category.
    /// </summary>
    public virtual Guid? ClassCategoryId { get; set; }

    /// <summary>
    /// Staff assignments that link this class to Staff rows through ClassStaff.
    /// </summary>
    public virtual ICollection<ClassStaff> ClassStaffs { get; set; }

    public virtual ICollection<StudentClassHistory> StudentClassHistories { get; set; }

    public virtual ICollection<StudentClass> StudentClasses { get; set; }
}
