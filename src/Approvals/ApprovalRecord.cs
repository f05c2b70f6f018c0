/*
 * Tenant-scoped entity holding one approval record's Record text and Comment, tied by Guid keys to
 * an approval and an approver.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Approvals;

public class ApprovalRecord : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Record { get; set; }

    public virtual string Comment { get; set; }

    public virtual Guid ApprovalId { get; set; }

    public virtual Guid ApproverId { get; set; }
}
