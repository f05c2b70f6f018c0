// Stand-in for Volo.Abp.EntityFrameworkCore, Volo.Abp.Domain.Repositories(.EntityFrameworkCore)
// and Volo.Abp.EntityFrameworkCore.Modeling (not served here). It does the real work on EF Core:
// contexts are registered per DI scope, their connection string comes from their
// [ConnectionStringName] (else "Default"), and repositories query and save on the scope's context.
// There is no unit of work: a repository write is saved before the call returns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Volo.Abp.Auditing;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Volo.Abp.EntityFrameworkCore
{
    /// <summary>
    /// Unlike ABP's AbpDbContext, this stub only stamps CreationTime. ABP's class also fills the
    /// other audit fields and adds global query filters for multi-tenant and soft-delete entities.
    /// </summary>
    public abstract class AbpDbContext<TDbContext> : DbContext
        where TDbContext : DbContext
    {
        protected AbpDbContext(DbContextOptions<TDbContext> options)
            : base(options)
        {
        }

        public override int SaveChanges(bool acceptAllChangesOnSuccess)
        {
            SetCreationTimes();
            return base.SaveChanges(acceptAllChangesOnSuccess);
        }

        public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
        {
            SetCreationTimes();
            return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        }

        /// <summary>Stamps CreationTime on each added entity that carries one and has none yet.</summary>
        protected virtual void SetCreationTimes()
        {
            foreach (var entry in ChangeTracker.Entries<IHasCreationTime>().Where(e => e.State == EntityState.Added))
            {
                if (entry.Entity.CreationTime == default)
                {
                    entry.Entity.CreationTime = DateTime.Now;
                }
            }
        }
    }

    public interface IDbContextProvider<TDbContext>
        where TDbContext : DbContext
    {
        Task<TDbContext> GetDbContextAsync();
    }

    /// <summary>Hands out the context of the current DI scope.</summary>
    public class ServiceScopeDbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
        where TDbContext : DbContext
    {
        private readonly IServiceProvider _serviceProvider;

        public ServiceScopeDbContextProvider(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public Task<TDbContext> GetDbContextAsync()
        {
            return Task.FromResult(_serviceProvider.GetRequiredService<TDbContext>());
        }
    }

    public class AbpDbContextConfigurationContext
    {
        public string? ConnectionString { get; }

        public DbContextOptionsBuilder DbContextOptions { get; }

        public AbpDbContextConfigurationContext(string? connectionString, DbContextOptionsBuilder dbContextOptions)
        {
            ConnectionString = connectionString;
            DbContextOptions = dbContextOptions;
        }
    }

    public class AbpDbContextOptions
    {
        internal Action<AbpDbContextConfigurationContext>? DefaultConfigureAction { get; private set; }

        /// <summary>Sets the configure action of every context; a later call replaces an earlier one.</summary>
        public void Configure(Action<AbpDbContextConfigurationContext> action)
        {
            DefaultConfigureAction = action;
        }
    }

    public class AbpDbContextRegistrationOptions
    {
        private readonly Type _dbContextType;
        private readonly List<(Type Entity, Type Repository)> _customRepositories = new();
        private bool _defaultRepositories;

        public AbpDbContextRegistrationOptions(Type dbContextType)
        {
            _dbContextType = dbContextType;
        }

        /// <summary>
        /// Default repositories for every entity set of the context. The stand-in bases have no
        /// aggregate roots, so includeAllEntities leaves the set of entities as it is.
        /// </summary>
        public AbpDbContextRegistrationOptions AddDefaultRepositories(bool includeAllEntities = false)
        {
            _defaultRepositories = true;
            return this;
        }

        public AbpDbContextRegistrationOptions AddRepository<TEntity, TRepository>()
        {
            _customRepositories.Add((typeof(TEntity), typeof(TRepository)));
            return this;
        }

        internal void Register(IServiceCollection services)
        {
            if (_defaultRepositories)
            {
                var entityTypes = _dbContextType.GetProperties()
                    .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
                    .Select(p => p.PropertyType.GenericTypeArguments[0]);
                foreach (var entityType in entityTypes)
                {
                    var keyType = FindKeyType(entityType);
                    services.AddTransient(
                        typeof(IRepository<,>).MakeGenericType(entityType, keyType),
                        typeof(EfCoreRepository<,,>).MakeGenericType(_dbContextType, entityType, keyType));
                }
            }

            // Registered after the defaults, so that they win when the repository is resolved.
            foreach (var (entityType, repositoryType) in _customRepositories)
            {
                services.AddTransient(typeof(IRepository<,>).MakeGenericType(entityType, FindKeyType(entityType)), repositoryType);
                services.AddTransient(repositoryType);
                foreach (var serviceType in repositoryType.GetInterfaces().Where(i => !i.IsGenericType))
                {
                    services.AddTransient(serviceType, repositoryType);
                }
            }
        }

        private static Type FindKeyType(Type entityType)
        {
            return entityType.GetInterfaces()
                .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEntity<>))
                .GenericTypeArguments[0];
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpEfCoreServiceCollectionExtensions
    {
        public static IServiceCollection AddAbpDbContext<TDbContext>(
            this IServiceCollection services,
            Action<AbpDbContextRegistrationOptions>? optionsBuilder = null)
            where TDbContext : DbContext
        {
            services.TryAddTransient(typeof(IDbContextProvider<>), typeof(ServiceScopeDbContextProvider<>));
            services.AddDbContext<TDbContext>((serviceProvider, builder) =>
            {
                // ABP resolves this string through its connection string resolver, which in a
                // multi-tenant app can return a tenant's own string; this stub reads only
                // configuration.
                var configuration = serviceProvider.GetRequiredService<IConfiguration>();
                var name = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>()?.Name;
                var connectionString = (name == null ? null : configuration.GetConnectionString(name))
                    ?? configuration.GetConnectionString("Default");
                var options = serviceProvider.GetRequiredService<IOptions<AbpDbContextOptions>>().Value;
                options.DefaultConfigureAction?.Invoke(new AbpDbContextConfigurationContext(connectionString, builder));
            });

            var registrationOptions = new AbpDbContextRegistrationOptions(typeof(TDbContext));
            optionsBuilder?.Invoke(registrationOptions);
            registrationOptions.Register(services);
            return services;
        }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    /// <summary>The service type under which an entity's repository is registered.</summary>
    public interface IRepository<TEntity, TKey>
        where TEntity : class, IEntity<TKey>
    {
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    /// <summary>
    /// ABP's EfCoreRepository also has insert, update, get, find and list methods; this stub has
    /// only DeleteManyAsync and the protected accessors.
    /// </summary>
    public class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>
        where TDbContext : DbContext
        where TEntity : class, IEntity<TKey>
    {
        private readonly IDbContextProvider<TDbContext> _dbContextProvider;

        public EfCoreRepository(IDbContextProvider<TDbContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        protected virtual Task<TDbContext> GetDbContextAsync()
        {
            return _dbContextProvider.GetDbContextAsync();
        }

        protected virtual async Task<DbSet<TEntity>> GetDbSetAsync()
        {
            return (await GetDbContextAsync()).Set<TEntity>();
        }

        protected virtual async Task<IQueryable<TEntity>> GetQueryableAsync()
        {
            return await GetDbSetAsync();
        }

        /// <summary>
        /// When given no token, ABP falls back to the ambient cancellation token provider; this
        /// stub returns the argument unchanged, so a default token stays default.
        /// </summary>
        protected virtual CancellationToken GetCancellationToken(CancellationToken preferredValue = default)
        {
            return preferredValue;
        }

        /// <summary>Deletes the entities with the given ids and saves at once.</summary>
        public virtual async Task DeleteManyAsync(IEnumerable<TKey> ids, CancellationToken cancellationToken = default)
        {
            // ABP's DeleteManyAsync takes an autoSave flag, false by default, and soft-deletes
            // entities that support it; this stub always removes the rows.
            var idList = ids.ToList();
            var dbContext = await GetDbContextAsync();
            var entities = await dbContext.Set<TEntity>().Where(e => idList.Contains(e.Id)).ToListAsync(cancellationToken);
            dbContext.Set<TEntity>().RemoveRange(entities);
            await dbContext.SaveChangesAsync(cancellationToken);
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public static class AbpEntityTypeBuilderExtensions
    {
        /// <summary>
        /// The stand-in entity bases hold nothing that EF Core's own conventions leave unmapped, so
        /// there is nothing to add here.
        /// </summary>
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
        }
    }
}
