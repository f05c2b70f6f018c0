/*
 * Gives ReferralCategory entities, keyed by Guid, the standard ABP Entity Framework Core
 * repository over SchoolDbContext, with no queries of its own.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Referrals;

public class EfCoreReferralCategoryRepository : EfCoreRepository<SchoolDbContext, ReferralCategory, Guid>
{
    public EfCoreReferralCategoryRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
