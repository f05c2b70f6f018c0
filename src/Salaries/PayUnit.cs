/*
 * Defines a tenant-scoped pay unit with a name, alias, display name and PayUnitType. It can belong
 * to an optional PayUnitCategory and be used by many pay structures through PayStructurePayUnit
 * rows.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Salaries;

public class PayUnit : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Alias { get; set; }

    public virtual string DisplayName { get; set; }

    public virtual PayUnitType PayUnitType { get; set; }

    /// <summary>
    /// This is nullable, so a unit can exist outside any category.
    /// </summary>
    public virtual Guid? PayUnitCategoryId { get; set; }

    public virtual PayUnitCategory PayUnitCategory { get; set; }

    public virtual ICollection<PayStructurePayUnit> PayStructurePayUnits { get; set; }
}
