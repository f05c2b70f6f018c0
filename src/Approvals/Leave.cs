/*
 * Tenant-scoped leave request holding a number, type, reason, three times, a duration, a leave
 * status and an approval status, tied by Guid to its applicant.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Approvals;

public class Leave : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Number { get; set; }

    public virtual LeaveType LeaveType { get; set; }

    /// <summary>
    /// BeginTime, EndTime and ClosedTime are non-nullable, so an unset one holds DateTime.MinValue.
    /// </summary>
    public virtual DateTime BeginTime { get; set; }

    public virtual DateTime EndTime { get; set; }

    public virtual DateTime ClosedTime { get; set; }

    public virtual double Duration { get; set; }

    public virtual string Reason { get; set; }

    public virtual LeaveStatus LeaveState { get; set; }

    public virtual ApprovalStatus ApprovalState { get; set; }

    public virtual Guid ApplicantId { get; set; }
}
