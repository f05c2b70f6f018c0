/*
 * Reads StudentClassHistory rows through Entity Framework Core, either as filtered, sorted, paged
 * lists or as a total count. Both public queries send their source through the shared ApplyFilter,
 * so a list page and its count use the same criteria when callers pass the same filter values.
 * Every filter is optional: a null value or a blank string leaves the query unchanged, so a call
 * with no arguments returns or counts every row.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zaltavan.School.Students
{
    /// <summary>
    /// Standard create, read, update and delete come from the framework base repository; this class
    /// adds only the filtered queries.
    /// </summary>
    public class EfCoreStudentClassHistoryRepository : EfCoreRepository<SchoolDbContext, StudentClassHistory, Guid>, IStudentClassHistoryRepository
    {
        public EfCoreStudentClassHistoryRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        public async Task<List<StudentClassHistory>> GetListAsync(
            string filterText = null,
            Guid? studentId = null,
            Guid? classId = null,
            string reason = null,
            DateTime? changedTimeMin = null,
            DateTime? changedTimeMax = null,
            StudentClassChangeType? changeType = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // The list query starts from GetQueryableAsync, while GetCountAsync starts from
            // GetDbSetAsync; both then go through the same ApplyFilter.
            var query = ApplyFilter((await GetQueryableAsync()), filterText, studentId, classId, reason, changedTimeMin, changedTimeMax, changeType);
            // A null or whitespace sorting string falls back to the default sort. Any other string
            // is parsed at runtime by Dynamic LINQ, so it must name members of
            // StudentClassHistory. Sorting happens before PageBy, so pages follow the sort order:
            // skipCount 20 with maxResultCount 10 yields items 21 to 30.
            return await query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StudentClassHistoryConsts.GetDefaultSorting(false) : sorting).PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        public async Task<long> GetCountAsync(
            string filterText = null,
            Guid? studentId = null,
            Guid? classId = null,
            string reason = null,
            DateTime? changedTimeMin = null,
            DateTime? changedTimeMax = null,
            StudentClassChangeType? changeType = null,
            CancellationToken cancellationToken = default)
        {
            var query = ApplyFilter(await GetDbSetAsync(), filterText, studentId, classId, reason, changedTimeMin, changedTimeMax, changeType);
            // The count query routes its token through GetCancellationToken, while GetListAsync
            // passes its token straight to ToListAsync.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        protected virtual IQueryable<StudentClassHistory> ApplyFilter(
            IQueryable<StudentClassHistory> query,
            string filterText,
            Guid? studentId = null,
            Guid? classId = null,
            string reason = null,
            DateTime? changedTimeMin = null,
            DateTime? changedTimeMax = null,
            StudentClassChangeType? changeType = null)
        {
            // filterText and reason both test Reason with Contains, and when both are given they
            // combine with AND, so a row must contain both substrings. The time bounds are
            // inclusive, and each WhereIf adds its predicate only when its argument is present.
            return query
                    .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Reason.Contains(filterText))
                    .WhereIf(studentId.HasValue, e => e.StudentId == studentId)
                    .WhereIf(classId.HasValue, e => e.ClassId == classId)
                    .WhereIf(!string.IsNullOrWhiteSpace(reason), e => e.Reason.Contains(reason))
                    .WhereIf(changedTimeMin.HasValue, e => e.ChangedTime >= changedTimeMin.Value)
                    .WhereIf(changedTimeMax.HasValue, e => e.ChangedTime <= changedTimeMax.Value)
                    .WhereIf(changeType.HasValue, e => e.ChangeType == changeType);
        }
    }
}
