/*
 * Tenant-scoped leave-school request holding a number, type, checkout time, approval status,
 * reason, remark and check code, tied by Guid to a student.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Approvals;

public class LeaveSchool : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Number { get; set; }

    public virtual LeaveSchoolType LeaveSchoolType { get; set; }

    /// <summary>
    /// Non-nullable, so an unset checkout time holds DateTime.MinValue.
    /// </summary>
    public virtual DateTime CheckoutTime { get; set; }

    public virtual ApprovalStatus ApprovalState { get; set; }

    public virtual string Reason { get; set; }

    public virtual string Remark { get; set; }

    public virtual string CheckCode { get; set; }

    public virtual Guid StudentId { get; set; }
}
