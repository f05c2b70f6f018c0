/*
 * Gives PayStructure entities an EF Core repository over SchoolDbContext. It adds no members to
 * the generic base, and its constructor only passes the context provider on.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Salaries;

public class EfCorePayStructureRepository : EfCoreRepository<SchoolDbContext, PayStructure, Guid>
{
    public EfCorePayStructureRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
