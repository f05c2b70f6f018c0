/*
 * Gives Age entities the generic EF Core repository operations over SchoolDbContext, adding no
 * queries or overrides of its own.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Ages;

public class EfCoreAgeRepository : EfCoreRepository<SchoolDbContext, Age, Guid>
{
    public EfCoreAgeRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
