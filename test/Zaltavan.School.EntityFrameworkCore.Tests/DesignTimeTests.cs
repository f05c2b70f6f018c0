/*
 * Checks the design-time side of the EF Core setup. Each design-time factory must build a SQL
 * Server context aimed at the server and database named in the DbMigrator's appsettings.json. The
 * School context's migrations must also be in order and produce a script that creates each mapped
 * table before any ALTER on it. Neither test uses the test base; both work from files in the
 * solution and from the model.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;
using Zaltavan.School.EntityFrameworkCore;
using Zaltavan.School.Users;

namespace Zaltavan.School;

public class DesignTimeTests
{
    [Fact]
    public void Each_factory_builds_its_context_from_the_DbMigrator_settings()
    {
        var root = new DirectoryInfo(AppContext.BaseDirectory);
        // Climbs from the folder holding the test binaries until it reaches the folder with the
        // solution file, and the settings and src folders are found from there.
        while (!File.Exists(Path.Combine(root.FullName, "Zaltavan.School.slnx")))
        {
            root = root.Parent!;
        }
        using var settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(root.FullName, "Zaltavan.School.DbMigrator", "appsettings.json")));
        var previous = Directory.GetCurrentDirectory();
        // The factories run with src as the working directory; the finally block puts the previous
        // one back, because the working directory is shared by the whole test process.
        Directory.SetCurrentDirectory(Path.Combine(root.FullName, "src"));
        try
        {
            var contexts = new (string Name, DbContext Context)[]
            {
                ("Default", new SchoolDbContextFactory().CreateDbContext(Array.Empty<string>())),
                ("AbpIdentity", new SchoolIdentityDbContextFactory().CreateDbContext(Array.Empty<string>())),
                ("AbpOpenIddict", new SchoolOpenIddictDbContextFactory().CreateDbContext(Array.Empty<string>())),
                ("AbpPermissionManagement", new SchoolPermissionDbContextFactory().CreateDbContext(Array.Empty<string>())),
                ("Saas", new SchoolSaasDbContextFactory().CreateDbContext(Array.Empty<string>()))
            };
            foreach (var (name, context) in contexts)
            {
                Assert.True(context.Database.IsSqlServer());
                var expected = new SqlConnectionStringBuilder(settings.RootElement.GetProperty("ConnectionStrings").GetProperty(name).GetString());
                var actual = new SqlConnectionStringBuilder(context.Database.GetConnectionString());
                // Both strings are parsed by SqlConnectionStringBuilder and only server and
                // database are compared, so key order, spacing and other options may differ.
                Assert.Equal((expected.DataSource, expected.InitialCatalog), (actual.DataSource, actual.InitialCatalog));
            }
        }
        finally
        {
            Directory.SetCurrentDirectory(previous);
        }
    }

    [Fact]
    public void Migrations_are_found_in_order_and_their_script_creates_each_School_table_before_altering_it()
    {
        // Choosing SQL Server here sets the dialect of the generated script, including the
        // bracketed table names searched for below.
        using var context = new SchoolDbContext(new DbContextOptionsBuilder<SchoolDbContext>().UseSqlServer("Server=localhost;Database=School").Options);

        var migrations = context.Database.GetMigrations().ToList();
        Assert.Equal(27, migrations.Count);
        // GetMigrations must already return the ids in ordinal order, which is what puts the
        // initial and upgrade migrations at the two ends.
        Assert.Equal(migrations.OrderBy(m => m, StringComparer.Ordinal), migrations);
        Assert.EndsWith("_Initial_School", migrations[0]);
        Assert.EndsWith("_Upgraded_To_abp9.3.4", migrations[^1]);

        var script = context.GetService<IMigrator>().GenerateScript();
        // The application's users share the identity module's table, which no School migration creates.
        var tables = context.Model.GetEntityTypes().Where(e => e.ClrType != typeof(AppUser)).Select(e => e.GetTableName()!).ToList();
        Assert.Equal(45, tables.Count);
        foreach (var table in tables)
        {
            var created = script.IndexOf($"CREATE TABLE [{table}]", StringComparison.Ordinal);
            Assert.True(created >= 0, table);
            var altered = script.IndexOf($"ALTER TABLE [{table}]", StringComparison.Ordinal);
            // IndexOf finds the first occurrence, so a table passes when it is created and is
            // either never altered or first altered after its CREATE TABLE.
            Assert.True(altered < 0 || altered > created, table);
        }
    }
}
