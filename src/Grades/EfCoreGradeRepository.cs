/*
 * Generic EF Core repository for Grade over SchoolDbContext; it adds nothing to the CRUD and query
 * methods of the ABP base class.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Grades;

public class EfCoreGradeRepository : EfCoreRepository<SchoolDbContext, Grade, Guid>
{
    public EfCoreGradeRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
