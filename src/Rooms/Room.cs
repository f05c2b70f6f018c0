/*
 * Defines a room entity keyed by Guid that is scoped to a tenant. It holds a name, floor,
 * capacity, status and usage type, a required OUId and an optional BuildingId.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.BuildingSchools;

namespace Zaltavan.School.Rooms;

public class Room : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Description { get; set; }

    public virtual int Floor { get; set; }

    public virtual int Capacity { get; set; }

    public virtual RoomStatus State { get; set; }

    public virtual RoomUsageType UsageType { get; set; }

    public virtual Guid OUId { get; set; }

    /// <summary>
    /// This is nullable, so a room can be stored without any building.
    /// </summary>
    public virtual Guid? BuildingId { get; set; }
}
