/*
 * Exposes the Staff repository as a subclass of EfCoreStaffRepositoryBase that adds no members of
 * its own and passes the context provider straight through.
 */
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Staffs;

public class EfCoreStaffRepository : EfCoreStaffRepositoryBase
{
    public EfCoreStaffRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
}
