/*
 * Gives SchoolUnit entities an EF Core repository over SchoolDbContext. It adds no members to the
 * base, and its constructor only forwards the context provider.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Schools;

public class EfCoreSchoolUnitRepository : EfCoreRepository<SchoolDbContext, SchoolUnit, Guid>
{
    public EfCoreSchoolUnitRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
