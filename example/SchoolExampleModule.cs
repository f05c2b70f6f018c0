using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School;

/// <summary>
/// The host's part: loads the School module and picks SQLite in place of SQL Server.
/// </summary>
[DependsOn(typeof(SchoolEntityFrameworkCoreModule))]
public class SchoolExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpDbContextOptions>(options =>
        {
            options.Configure(c => c.DbContextOptions.UseSqlite(c.ConnectionString));
        });
    }
}
