/*
 * Exposes the Student repository as a subclass of EfCoreStudentRepositoryBase that adds no members
 * of its own and passes the context provider straight through.
 */
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Students;

public class EfCoreStudentRepository : EfCoreStudentRepositoryBase
{
    public EfCoreStudentRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
