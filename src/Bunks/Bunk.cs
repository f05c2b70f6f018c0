/*
 * Tenant-scoped bunk holding a number, name, description, status and check-in and check-out times,
 * tied by Guid to a user, a student, a staff member and a room.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Bunks;

public class Bunk : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Number { get; set; }

    public virtual string Name { get; set; }

    public virtual string Description { get; set; }

    /// <summary>
    /// UserId, StudentId and StaffId are non-nullable Guids, so an unset one holds Guid.Empty
    /// rather than null.
    /// </summary>
    public virtual Guid UserId { get; set; }

    public virtual Guid StudentId { get; set; }

    public virtual Guid StaffId { get; set; }

    public virtual BunkStatus State { get; set; }

    public virtual DateTime CheckinTime { get; set; }

    public virtual DateTime CheckoutTime { get; set; }

    public virtual Guid RoomId { get; set; }
}
