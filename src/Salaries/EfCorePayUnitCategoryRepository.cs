/*
 * Gives PayUnitCategory entities an EF Core repository over SchoolDbContext. It adds no members to
 * the generic base, and its constructor only passes the context provider through.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Salaries;

public class EfCorePayUnitCategoryRepository : EfCoreRepository<SchoolDbContext, PayUnitCategory, Guid>
{
    public EfCorePayUnitCategoryRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
