/*
 * Gives Class entities the generic EF Core repository operations over SchoolDbContext, adding no
 * queries or overrides of its own.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Classes;

public class EfCoreClassRepository : EfCoreRepository<SchoolDbContext, Class, Guid>
{
    public EfCoreClassRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
