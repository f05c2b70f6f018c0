/*
 * Tenant-scoped follow-up entry holding the text Record, the current and next follow-up times,
 * source details and two enum kinds. Way, status, student and user are held only as optional Guid
 * ids, while Comments is a navigation collection whose rows are deleted with the Follow.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Follows;

public class Follow : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Record { get; set; }

    public virtual DateTime FollowUpTime { get; set; }

    public virtual DateTime NextFollowUpTime { get; set; }

    public virtual string Source { get; set; }

    public virtual SourceType SourceType { get; set; }

    public virtual RecordType RecordType { get; set; }

    public virtual Guid? FollowUpWayId { get; set; }

    public virtual Guid? FollowStatusId { get; set; }

    public virtual Guid? StudentId { get; set; }

    public virtual Guid? AppUserId { get; set; }

    public virtual ICollection<Comment> Comments { get; set; }
}
