/*
 * Tenant-scoped record of one leave change, holding a LeaveStatus, a LeaveChangeReason, the
 * ChangeTime and the Guid of the affected Leave.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Approvals;

public class LeaveChange : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual LeaveStatus LeaveState { get; set; }

    public virtual LeaveChangeReason LeaveChangeReason { get; set; }

    public virtual DateTime ChangeTime { get; set; }

    public virtual Guid LeaveId { get; set; }
}
