/*
 * Each test instance gets a randomly named, shared-cache in-memory SQLite database, an ABP
 * application started against it, and one DI scope that every helper resolves from. Dispose undoes
 * these steps in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School;

/// <summary>
/// Starts the test host on a fresh in-memory SQLite database, with SchoolDbContext's schema created,
/// and gives each test one DI scope.
/// </summary>
public abstract class SchoolTestBase : IDisposable
{
    private readonly SqliteConnection _keepAlive;
    private readonly IAbpApplicationWithInternalServiceProvider _application;
    private readonly IServiceScope _scope;

    protected SchoolTestBase()
    {
        // The random name keeps each test's database apart, and Cache=Shared lets the
        // application's own connections open the same memory database.
        var connectionString = $"Data Source=school-{Guid.NewGuid():N};Mode=Memory;Cache=Shared";
        _keepAlive = new SqliteConnection(connectionString);
        // An in-memory SQLite database lasts only while a connection to it is open, so this
        // connection keeps it alive until Dispose.
        _keepAlive.Open();
        _application = StartApplication(new Dictionary<string, string?> { ["ConnectionStrings:Default"] = connectionString });
        _scope = _application.ServiceProvider.CreateScope();
        // The schema can only be created once the application is running, because the DbContext is
        // resolved from its container.
        DbContext.Database.EnsureCreated();
    }

    protected SchoolDbContext DbContext => GetRequiredService<SchoolDbContext>();

    protected T GetRequiredService<T>() where T : notnull => _scope.ServiceProvider.GetRequiredService<T>();

    protected object GetRequiredService(Type type) => _scope.ServiceProvider.GetRequiredService(type);

    /// <summary>Adds a row through SchoolDbContext and saves it.</summary>
    protected async Task<T> AddAsync<T>(T entity) where T : class
    {
        DbContext.Add(entity);
        await DbContext.SaveChangesAsync();
        return entity;
    }

    protected static IAbpApplicationWithInternalServiceProvider StartApplication(IDictionary<string, string?> settings)
    {
        // Later sources win, so the given settings override any environment variable with the same
        // key.
        var configuration = new ConfigurationBuilder().AddEnvironmentVariables().AddInMemoryCollection(settings).Build();
        var application = AbpApplicationFactory.Create<SchoolTestModule>(options => options.Services.ReplaceConfiguration(configuration));
        application.Initialize();
        return application;
    }

    public void Dispose()
    {
        _scope.Dispose();
        _application.Dispose();
        _keepAlive.Dispose();
    }
}
