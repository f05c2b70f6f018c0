/*
 * Tenant-scoped building holding a name, description, Storey, location, state and usage type, plus
 * an OUId Guid.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.BuildingSchools;

namespace Zaltavan.School.Buildings;

public class Building : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Description { get; set; }

    public virtual int Storey { get; set; }

    public virtual string Location { get; set; }

    /// <summary>
    /// State and UsageType reuse the room enums from BuildingSchools, so when unset they read as
    /// Available and Classroom.
    /// </summary>
    public virtual RoomStatus State { get; set; }

    public virtual RoomUsageType UsageType { get; set; }

    public virtual Guid OUId { get; set; }
}
