/*
 * Gives ContactWay entities the generic EF Core repository operations over SchoolDbContext, with
 * no queries or overrides of its own.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Contacts;

public class EfCoreContactWayRepository : EfCoreRepository<SchoolDbContext, ContactWay, Guid>
{
    public EfCoreContactWayRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
