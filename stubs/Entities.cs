// Stand-in for Volo.Abp.Domain.Entities, Volo.Abp.Auditing and Volo.Abp.MultiTenancy (not served
// here): plain entity bases with a key, a creation time and a tenant id.
using System;

namespace Volo.Abp.Domain.Entities
{
    public interface IEntity<TKey>
    {
        TKey Id { get; }
    }

    public abstract class Entity<TKey> : IEntity<TKey>
    {
        public virtual TKey Id { get; protected set; } = default!;
    }
}

namespace Volo.Abp.Auditing
{
    public interface IHasCreationTime
    {
        DateTime CreationTime { get; set; }
    }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    /// <summary>An entity whose CreationTime AbpDbContext stamps when it is first saved.</summary>
    public abstract class CreationAuditedEntity<TKey> : Entity<TKey>, Volo.Abp.Auditing.IHasCreationTime
    {
        public virtual DateTime CreationTime { get; set; }
    }
}

namespace Volo.Abp.MultiTenancy
{
    public interface IMultiTenant
    {
        Guid? TenantId { get; }
    }
}
