/*
 * EF Core repository for TermMeasureUnit on SchoolDbContext; it adds nothing to its base and only
 * passes the context provider on.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Terms;

public class EfCoreTermMeasureUnitRepository : EfCoreRepository<SchoolDbContext, TermMeasureUnit, Guid>
{
    public EfCoreTermMeasureUnitRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
