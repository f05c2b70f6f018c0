/*
 * Builds SchoolIdentityDbContext for EF Core design-time tools. Mappings are configured first,
 * then the "AbpIdentity" connection string is read from the DbMigrator's appsettings.json.
 */
using System.IO;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;

namespace Zaltavan.School.EntityFrameworkCore;

/* This class is needed for EF Core console commands
 * (like Add-Migration and Update-Database commands) */
public class SchoolIdentityDbContextFactory : IDesignTimeDbContextFactory<SchoolIdentityDbContext>
{
    public SchoolIdentityDbContext CreateDbContext(string[] args)
    {
        // Design tools do not start the ABP module, so the extension mappings must be configured
        // here or migrations would miss extra properties.
        SchoolEfCoreEntityExtensionMappings.Configure();

        var configuration = BuildConfiguration();
        
        // If "AbpIdentity" is missing from the file, GetConnectionString returns null and the
        // context gets no usable connection string.
        var builder = new DbContextOptionsBuilder<SchoolIdentityDbContext>()
            .UseSqlServer(configuration.GetConnectionString("AbpIdentity"));
        
        return new SchoolIdentityDbContext(builder.Options);
    }

    private static IConfigurationRoot BuildConfiguration()
    {
        // The path is relative to the current directory, so commands must run from a folder next
        // to Zaltavan.School.DbMigrator; a missing appsettings.json throws because optional is
        // false.
        var builder = new ConfigurationBuilder()
            .SetBasePath(Path.Combine(Directory.GetCurrentDirectory(), "../Zaltavan.School.DbMigrator/"))
            .AddJsonFile("appsettings.json", optional: false);

        return builder.Build();
    }
}
