/*
 * Generic EF Core repository for FollowUpWay over SchoolDbContext; it adds nothing to the CRUD and
 * query methods of the ABP base class.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Follows;

public class EfCoreFollowUpWayRepository : EfCoreRepository<SchoolDbContext, FollowUpWay, Guid>
{
    public EfCoreFollowUpWayRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
