/*
 * Gives Job entities an EF Core repository over SchoolDbContext. It adds no members to the base,
 * and its constructor only forwards the context provider.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Staffs;

public class EfCoreJobRepository : EfCoreRepository<SchoolDbContext, Job, Guid>
{
    public EfCoreJobRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
