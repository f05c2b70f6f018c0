/*
 * Defines the join between one PayStructure and one PayUnit, together with the settings for that
 * pair. These settings are a base amount, a factor, a display position, and the flags for
 * automatic calculation, deduction, keeping due equal to actual, and leaving the unit out of the
 * total.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Salaries;

public class PayStructurePayUnit : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    /// <summary>
    /// Both ids are non-nullable, so each row always names one structure and one unit.
    /// </summary>
    public virtual Guid PayStructureId { get; set; }

    public virtual Guid PayUnitId { get; set; }

    public virtual decimal BaseAmount { get; set; }

    public virtual decimal Factor { get; set; }

    public virtual bool IsAutomaticallyCalculateEnabled { get; set; }

    public virtual int DisplayOrder { get; set; }

    public virtual bool IsDeduction { get; set; }

    public virtual bool KeepDueSameAsActual { get; set; }

    public virtual bool NotIncludedInTotal { get; set; }

    public virtual PayStructure PayStructure { get; set; }

    public virtual PayUnit PayUnit { get; set; }
}
