/*
 * Defines a tenant-scoped pay structure with names, an alias, a description and a display
 * position. Through PayStructurePayUnit rows it links to many PayUnits, each with its own settings
 * for that structure.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Salaries;

public class PayStructure : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string DisplayName { get; set; }

    public virtual string Alias { get; set; }

    public virtual string Description { get; set; }

    public virtual int DisplayOrder { get; set; }

    /// <summary>
    /// Each child row carries the matching PayStructureId.
    /// </summary>
    public virtual ICollection<PayStructurePayUnit> PayStructurePayUnits { get; set; }
}
