/*
 * Tenant-scoped entity for one approval step, holding its type, comment and record text and tied
 * by Guid keys to an approval and an approver.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Approvals;

public class Approver : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual ApprovalType ApprovalType { get; set; }

    /// <summary>
    /// Typed ApprovalStatus, so a new Approver starts as Pending.
    /// </summary>
    public virtual ApprovalStatus ApprovalState { get; set; }

    public virtual string ApprovalComment { get; set; }

    public virtual string ApprovalRecord { get; set; }

    public virtual Guid ApprovalId { get; set; }

    public virtual Guid ApproverId { get; set; }
}
