/*
 * Builds an ABP database context for the permission management module, taking its connection
 * string from that module's named entry and mapping only the permission entities under the shared
 * School table prefix.
 */
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.PermissionManagement.EntityFrameworkCore;

namespace Zaltavan.School.EntityFrameworkCore;

[ConnectionStringName(AbpPermissionManagementDbProperties.ConnectionStringName)]
public class SchoolPermissionDbContext : AbpDbContext<SchoolPermissionDbContext>
{

    public SchoolPermissionDbContext(DbContextOptions<SchoolPermissionDbContext> options)
        : base(options)
    {
        // The prefix is static and set here, before EF Core builds the model on first use, so it
        // holds for every context afterwards.
        AbpCommonDbProperties.DbTablePrefix = "School";
    }

    protected override void OnModelCreating(ModelBuilder builder)
{
    base.OnModelCreating(builder);
    builder.ConfigurePermissionManagement();
    }
}
