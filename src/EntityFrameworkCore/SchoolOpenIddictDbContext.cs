/*
 * Defines the EF Core context for the OpenIddict Pro module, which gets its own connection string.
 * The constructor sets the shared "School" table prefix before the model is mapped.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Modeling;
using Volo.Abp.OpenIddict;
using Volo.Abp.OpenIddict.EntityFrameworkCore;

namespace Zaltavan.School.EntityFrameworkCore;

[ConnectionStringName(AbpOpenIddictDbProperties.ConnectionStringName)]
public class SchoolOpenIddictDbContext : AbpDbContext<SchoolOpenIddictDbContext>
{
    public SchoolOpenIddictDbContext(DbContextOptions<SchoolOpenIddictDbContext> options)
        : base(options)
    {
        // Only the common prefix is set here, and since it is static the change also applies to
        // every other context that reads it.
        AbpCommonDbProperties.DbTablePrefix = "School";
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        builder.ConfigureOpenIddictPro();
    }
}
