using System.IO;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;

namespace Zaltavan.School.EntityFrameworkCore;

/* This class is needed by EF Core tooling to create a DbContext instance */
public class SchoolPermissionDbContextFactory : IDesignTimeDbContextFactory<SchoolPermissionDbContext>
{
    public SchoolPermissionDbContext CreateDbContext(string[] args)
    {
        /* This factory is an entry point for EF Core CLI,
         * But we still need to configure the entity extensions here.
         */
        SchoolEfCoreEntityExtensionMappings.Configure();

        // The base path is resolved from the current working directory, so the tooling must run
        // from this project's folder for the relative migrator path to find the settings file.
        var configuration = BuildConfiguration();
        var builder = new DbContextOptionsBuilder<SchoolPermissionDbContext>()
            .UseSqlServer(configuration.GetConnectionString("AbpPermissionManagement"));
        
        return new SchoolPermissionDbContext(builder.Options);
    }

    private static IConfigurationRoot BuildConfiguration()
    {
        // A missing appsettings.json throws here because the file is not optional;
        // environment-specific files are never read.
        var builder = new ConfigurationBuilder()
            .SetBasePath(Path.Combine(Directory.GetCurrentDirectory(), "../Zaltavan.School.DbMigrator/"))
            .AddJsonFile("appsettings.json", optional: false);

        return builder.Build();
    }
}
