/*
 * Builds the context for EF Core design-time tools such as migrations, outside the running
 * application. It reads the "Default" connection string from the migrator project's settings, runs
 * the entity extension mappings, then builds SQL Server options.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;
using System.IO;

namespace Zaltavan.School.EntityFrameworkCore;

/* This class is needed for EF Core console commands
 * (like Add-Migration and Update-Database commands) */
public class SchoolDbContextFactory : IDesignTimeDbContextFactory<SchoolDbContext>
{
    public SchoolDbContext CreateDbContext(string[] args)
    {
        var configuration = BuildConfiguration();
        SchoolEfCoreEntityExtensionMappings.Configure();
        var builder = new DbContextOptionsBuilder<SchoolDbContext>()
            .UseSqlServer(configuration.GetConnectionString("Default"));

        return new SchoolDbContext(builder.Options);
    }

    private static IConfigurationRoot BuildConfiguration()
    {
        // The base path is relative to the working directory, so the tools must run from a folder
        // beside Zaltavan.School.DbMigrator. A missing appsettings.json throws because the file is
        // not optional.
        var builder = new ConfigurationBuilder()
            .SetBasePath(Path.Combine(Directory.GetCurrentDirectory(), "../Zaltavan.School.DbMigrator/"))
            .AddJsonFile("appsettings.json", optional: false);

        return builder.Build();
    }
}
