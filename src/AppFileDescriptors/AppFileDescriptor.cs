/*
 * Guid-keyed entity holding a file's Name and MimeType, with no TenantId, so it is not
 * tenant-scoped.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zaltavan.School.AppFileDescriptors;

public class AppFileDescriptor : Entity<Guid>
{
    public virtual string Name { get; set; }

    public virtual string MimeType { get; set; }
}
