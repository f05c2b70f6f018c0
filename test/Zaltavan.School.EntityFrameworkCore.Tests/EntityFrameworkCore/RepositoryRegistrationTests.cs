/*
 * Finds each concrete EfCore…Repository in the EF Core assembly that implements only generic
 * interfaces. It then checks that resolving that repository's IRepository<,> service gives back
 * that exact type.
 */
using System.Linq;
using Volo.Abp.Domain.Repositories;
using Xunit;

namespace Zaltavan.School.EntityFrameworkCore;

public class RepositoryRegistrationTests : SchoolTestBase
{
    [Fact]
    public void Each_repository_without_an_interface_of_its_own_resolves_as_its_entitys_repository()
    {
        var repositories = typeof(SchoolDbContext).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && t.Name.StartsWith("EfCore") && t.Name.EndsWith("Repository") && t.GetInterfaces().All(i => i.IsGenericType))
            .ToList();
        Assert.Equal(19, repositories.Count);
        foreach (var repository in repositories)
        {
            // The filter above keeps only generic interfaces, so GetGenericTypeDefinition cannot
            // throw here; Single requires exactly one IRepository<,> among them.
            var serviceType = repository.GetInterfaces().Single(i => i.GetGenericTypeDefinition() == typeof(IRepository<,>));
            Assert.IsType(repository, GetRequiredService(serviceType));
        }
    }
}
