/*
 * Tenant-scoped attachment metadata: name, description, group, MIME type, display order, the
 * file's Guid and an owner.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Attachments;

public class Attachment : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Description { get; set; }

    /// <summary>
    /// EntityType and EntityId name the owner by a type string and a Guid, not by a navigation
    /// property.
    /// </summary>
    public virtual string EntityType { get; set; }

    public virtual Guid EntityId { get; set; }

    public virtual string Group { get; set; }

    public virtual Guid FileId { get; set; }

    public virtual string MimeType { get; set; }

    public virtual int DisplayOrder { get; set; }
}
