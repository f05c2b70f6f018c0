/*
 * Defines the EF Core context for the Identity Pro module, which gets its own connection string.
 * Its tables take the "School" prefix, which the constructor sets before the model is built.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Modeling;
using Volo.Abp.Identity;
using Volo.Abp.Identity.EntityFrameworkCore;

namespace Zaltavan.School.EntityFrameworkCore;

[ConnectionStringName(AbpIdentityDbProperties.ConnectionStringName)]
public class SchoolIdentityDbContext : AbpDbContext<SchoolIdentityDbContext>
{
    public SchoolIdentityDbContext(DbContextOptions<SchoolIdentityDbContext> options)
        : base(options)
    {
        // These prefixes are static and shared by the whole process, so each new instance resets
        // them for every context that reads them.
        AbpCommonDbProperties.DbTablePrefix = "School";
        AbpIdentityDbProperties.DbTablePrefix = "School";
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        // Maps the Identity Pro entities, using the prefixes the constructor has just set.
        builder.ConfigureIdentityPro();
    }
}
