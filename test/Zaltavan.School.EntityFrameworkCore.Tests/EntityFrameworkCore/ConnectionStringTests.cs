/*
 * Starts the application with chosen connection-string settings and reads the connection string
 * each separate DbContext ends up with. A context uses the entry under its own name from Names
 * when that entry exists, and falls back to Default otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Zaltavan.School.EntityFrameworkCore;

public class ConnectionStringTests : SchoolTestBase
{
    /// <summary>
    /// Maps each separate context type to the connection-string name it is expected to look up.
    /// </summary>
    private static readonly Dictionary<Type, string> Names = new()
    {
        [typeof(SchoolIdentityDbContext)] = "AbpIdentity",
        [typeof(SchoolOpenIddictDbContext)] = "AbpOpenIddict",
        [typeof(SchoolPermissionDbContext)] = "AbpPermissionManagement",
        [typeof(SchoolSaasDbContext)] = "Saas",
        [typeof(SchoolAuditLoggingDbContext)] = "AbpAuditLogging",
    };

    [Fact]
    public void Each_separate_context_takes_the_connection_string_of_its_own_name_else_Default()
    {
        var settings = new Dictionary<string, string?> { ["ConnectionStrings:Default"] = "Data Source=default.db" };
        Assert.All(ConnectionStrings(settings).Values, s => Assert.Equal("Data Source=default.db", s));

        foreach (var name in Names.Values)
        {
            settings[$"ConnectionStrings:{name}"] = $"Data Source={name}.db";
        }
        Assert.All(ConnectionStrings(settings), pair => Assert.Equal($"Data Source={Names[pair.Key]}.db", pair.Value));
    }

    private static Dictionary<Type, string?> ConnectionStrings(IDictionary<string, string?> settings)
    {
        using var application = StartApplication(settings);
        using var scope = application.ServiceProvider.CreateScope();
        // ToDictionary runs eagerly, so every connection string is read before the scope and the
        // application are disposed at the end of the method.
        return Names.Keys.ToDictionary(t => t, t => ((DbContext)scope.ServiceProvider.GetRequiredService(t)).Database.GetConnectionString());
    }
}
