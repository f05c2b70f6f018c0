/*
 * Defines one tenant-scoped pay line that belongs to a Salary. It holds a name, a base amount, a
 * factor, due and actually paid amounts, and a display position. It also has optional links to a
 * PayUnit and a PayStructurePayUnit.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Salaries;

public class PayItem : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual decimal BaseAmount { get; set; }

    public virtual decimal Factor { get; set; }

    public virtual decimal Due { get; set; }

    public virtual decimal ActualPaid { get; set; }

    public virtual int DisplayOrder { get; set; }

    /// <summary>
    /// This is required and pairs with the Salary navigation property below by EF Core naming
    /// convention.
    /// </summary>
    public virtual Guid SalaryId { get; set; }

    /// <summary>
    /// This is nullable, so a pay line may stand without any pay unit.
    /// </summary>
    public virtual Guid? PayUnitId { get; set; }

    // Column from the Add_PayStructurePayUnitId_To_PayItem migration, mapped by convention.
    public virtual Guid? PayStructurePayUnitId { get; set; }

    public virtual Salary Salary { get; set; }
}
