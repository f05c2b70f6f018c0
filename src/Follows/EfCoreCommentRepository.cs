/*
 * Generic EF Core repository for Comment over SchoolDbContext; it adds nothing to the CRUD and
 * query methods of the ABP base class.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Follows;

public class EfCoreCommentRepository : EfCoreRepository<SchoolDbContext, Comment, Guid>
{
    public EfCoreCommentRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
