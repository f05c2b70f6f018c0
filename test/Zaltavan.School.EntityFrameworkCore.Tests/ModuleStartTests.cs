/*
 * Seeds one term, then resolves every custom repository interface in the domain assembly. It calls
 * each one's GetCountAsync with all filters left at their defaults and expects 1 for terms and 0
 * for the rest.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zaltavan.School.Staffs;
using Zaltavan.School.Students;
using Zaltavan.School.Terms;

namespace Zaltavan.School;

public class ModuleStartTests : SchoolTestBase
{
    [Fact]
    public async Task Custom_repositories_resolve_through_their_interfaces_and_answer_a_first_query()
    {
        DbContext.Terms.Add(new Term { Name = "Autumn" });
        await DbContext.SaveChangesAsync();

        var interfaces = typeof(SchoolDomainModule).Assembly.GetTypes()
            .Where(t => t.IsInterface && t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRepository<,>)))
            .ToList();
        Assert.Equal(23, interfaces.Count);
        foreach (var type in interfaces)
        {
            var repository = GetRequiredService(type);
            var getCount = type.GetMethod("GetCountAsync")!;
            // Each parameter's DefaultValue fills in for an omitted optional argument, and the
            // cast requires every GetCountAsync to return Task<long>.
            var count = await (Task<long>)getCount.Invoke(repository, getCount.GetParameters().Select(p => p.DefaultValue).ToArray())!;
            Assert.Equal(type == typeof(ITermRepository) ? 1 : 0, count);
        }

        // The plain generic repositories for Student and Staff also resolve to the custom EF Core
        // classes.
        Assert.IsType<EfCoreStudentRepository>(GetRequiredService<IRepository<Student, Guid>>());
        Assert.IsType<EfCoreStaffRepository>(GetRequiredService<IRepository<Staff, Guid>>());
    }
}
