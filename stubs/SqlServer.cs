// Stand-in for Volo.Abp.EntityFrameworkCore.SqlServer (not served here): hands on to
// Microsoft.EntityFrameworkCore.SqlServer with the context's resolved connection string.
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.EntityFrameworkCore.SqlServer
{
    public class AbpEntityFrameworkCoreSqlServerModule : AbpModule
    {
    }
}

namespace Volo.Abp.EntityFrameworkCore
{
    public static class AbpDbContextOptionsSqlServerExtensions
    {
        public static void UseSqlServer(this AbpDbContextOptions options)
        {
            options.Configure(context => context.DbContextOptions.UseSqlServer(context.ConnectionString));
        }
    }
}
