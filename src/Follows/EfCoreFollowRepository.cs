/*
 * Reads Follow records from the SchoolDbContext through Entity Framework Core and shapes them for
 * callers that need either bare Follow entities or each Follow paired with its follow-up way,
 * status, student and app user. The joined queries start from
 * GetQueryForNavigationPropertiesAsync, are narrowed by the matching ApplyFilter overload, then
 * sorted by a dynamic sort string and paged. GetCountAsync uses the joined query and the same
 * filters as GetListWithNavigationPropertiesAsync, so a count and a page built from the same
 * arguments describe the same set of rows. GetListAsync queries the Follow table alone and cannot
 * filter by related ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Follows
{
    /// <summary>
    /// Gets its standard CRUD behaviour from the ABP EfCoreRepository base, keyed by Guid, and adds
    /// the filtered queries that IFollowRepository declares.
    /// </summary>
    public class EfCoreFollowRepository : EfCoreRepository<SchoolDbContext, Follow, Guid>, IFollowRepository
    {
        /// <summary>
        /// The provider is handed to the base class, which resolves the DbContext for the current
        /// unit of work on each call.
        /// </summary>
        public EfCoreFollowRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {

        }

        /// <summary>
        /// Returns null when no Follow has the given id, because FirstOrDefaultAsync yields the
        /// default for an empty result.
        /// </summary>
        public async Task<FollowWithNavigationProperties> GetWithNavigationPropertiesAsync(
            Guid id,
            CancellationToken cancellationToken = default)
        {
            return await (await GetQueryForNavigationPropertiesAsync())
                .FirstOrDefaultAsync(e => e.Follow.Id == id, GetCancellationToken(cancellationToken));
        }

        public async Task<List<FollowWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
            string filterText = null,
            string record = null,
            DateTime? followUpTimeMin = null,
            DateTime? followUpTimeMax = null,
            DateTime? nextFollowUpTimeMin = null,
            DateTime? nextFollowUpTimeMax = null,
            string source = null,
            SourceType? sourceType = null,
            RecordType? recordType = null,
            Guid? followUpWayId = null,
            Guid? followStatusId = null,
            Guid? studentId = null,
            Guid? appUserId = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // Starts from the left-joined shape, so Follows whose related rows are missing are
            // still candidates here.
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, record, followUpTimeMin, followUpTimeMax, nextFollowUpTimeMin, nextFollowUpTimeMax, source, sourceType, recordType, followUpWayId, followStatusId, studentId, appUserId);
            // Sorting is parsed at run time by System.Linq.Dynamic.Core against
            // FollowWithNavigationProperties, so a caller's sort string must name paths through
            // its members, such as Follow.Record rather than Record, or parsing fails.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? FollowConsts.GetDefaultSorting(true) : sorting);
            // PageBy skips skipCount rows, then takes maxResultCount; with the defaults of 0 and
            // int.MaxValue the whole filtered set comes back.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Builds four left outer joins: each join into a group followed by DefaultIfEmpty keeps
        /// the Follow even when no related row matches, leaving that navigation property null. The
        /// query is only composed here and runs when a caller materialises it.
        /// </summary>
        protected virtual async Task<IQueryable<FollowWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            return from follow in (await GetDbSetAsync())
                join followUpWay in (await GetDbContextAsync()).FollowUpWays on follow.FollowUpWayId equals followUpWay.Id into followUpWays
                from followUpWay in followUpWays.DefaultIfEmpty()
                join followStatus in (await GetDbContextAsync()).FollowStatuses on follow.FollowStatusId equals followStatus.Id into followStatuses
                from followStatus in followStatuses.DefaultIfEmpty()
                join student in (await GetDbContextAsync()).Students on follow.StudentId equals student.Id into students
                from student in students.DefaultIfEmpty()
                join appUser in (await GetDbContextAsync()).AppUsers on follow.AppUserId equals appUser.Id into appUsers
                from appUser in appUsers.DefaultIfEmpty()
                select new FollowWithNavigationProperties
                {
                    Follow = follow,
                    FollowUpWay = followUpWay,
                    FollowStatus = followStatus,
                    Student = student,
                    AppUser = appUser
                };
        }

        /// <summary>
        /// Each WhereIf adds its predicate only when its condition is true, so null or blank
        /// arguments leave the query unfiltered by that field and all added predicates combine with
        /// AND.
        /// </summary>
        protected virtual IQueryable<FollowWithNavigationProperties> ApplyFilter(
            IQueryable<FollowWithNavigationProperties> query,
            string filterText,
            string record = null,
            DateTime? followUpTimeMin = null,
            DateTime? followUpTimeMax = null,
            DateTime? nextFollowUpTimeMin = null,
            DateTime? nextFollowUpTimeMax = null,
            string source = null,
            SourceType? sourceType = null,
            RecordType? recordType = null,
            Guid? followUpWayId = null,
            Guid? followStatusId = null,
            Guid? studentId = null,
            Guid? appUserId = null)
        {
            // The free-text filter matches a substring of either Record or Source, while record
            // and source each match only their own column. Time bounds are inclusive on both ends,
            // so a follow-up stamped exactly at followUpTimeMax still matches. An id equal to
            // Guid.Empty counts as no filter. When an id filter is set, the null check drops
            // Follows whose joined row is missing, because a null navigation property can never
            // satisfy the id comparison.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Follow.Record.Contains(filterText) || e.Follow.Source.Contains(filterText))
                .WhereIf(!string.IsNullOrWhiteSpace(record), e => e.Follow.Record.Contains(record))
                .WhereIf(followUpTimeMin.HasValue, e => e.Follow.FollowUpTime >= followUpTimeMin.Value)
                .WhereIf(followUpTimeMax.HasValue, e => e.Follow.FollowUpTime <= followUpTimeMax.Value)
                .WhereIf(nextFollowUpTimeMin.HasValue, e => e.Follow.NextFollowUpTime >= nextFollowUpTimeMin.Value)
                .WhereIf(nextFollowUpTimeMax.HasValue, e => e.Follow.NextFollowUpTime <= nextFollowUpTimeMax.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(source), e => e.Follow.Source.Contains(source))
                .WhereIf(sourceType.HasValue, e => e.Follow.SourceType == sourceType)
                .WhereIf(recordType.HasValue, e => e.Follow.RecordType == recordType)
                .WhereIf(followUpWayId != null && followUpWayId != Guid.Empty, e => e.FollowUpWay != null && e.FollowUpWay.Id == followUpWayId)
                .WhereIf(followStatusId != null && followStatusId != Guid.Empty, e => e.FollowStatus != null && e.FollowStatus.Id == followStatusId)
                .WhereIf(studentId != null && studentId != Guid.Empty, e => e.Student != null && e.Student.Id == studentId)
                .WhereIf(appUserId != null && appUserId != Guid.Empty, e => e.AppUser != null && e.AppUser.Id == appUserId);
        }

        /// <summary>
        /// Returns bare Follow entities with no related data, and takes no related-id filters,
        /// unlike the joined list.
        /// </summary>
        public async Task<List<Follow>> GetListAsync(
            string filterText = null,
            string record = null,
            DateTime? followUpTimeMin = null,
            DateTime? followUpTimeMax = null,
            DateTime? nextFollowUpTimeMin = null,
            DateTime? nextFollowUpTimeMax = null,
            string source = null,
            SourceType? sourceType = null,
            RecordType? recordType = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryableAsync();
            // Calls the Follow overload of ApplyFilter, which applies the first nine filters with
            // the same rules as the joined version.
            query = ApplyFilter(query, filterText, record, followUpTimeMin, followUpTimeMax, nextFollowUpTimeMin, nextFollowUpTimeMax, source, sourceType, recordType);
            // The default sort is asked for with the flag false here and true in the joined list;
            // a caller's own sort string here must name Follow members directly, since the element
            // type is Follow.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? FollowConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Mirrors the arguments of GetListWithNavigationPropertiesAsync minus sorting and paging,
        /// so a caller can fetch one page and the total count with the same filters.
        /// </summary>
        public async Task<long> GetCountAsync(
            string filterText = null,
            string record = null,
            DateTime? followUpTimeMin = null,
            DateTime? followUpTimeMax = null,
            DateTime? nextFollowUpTimeMin = null,
            DateTime? nextFollowUpTimeMax = null,
            string source = null,
            SourceType? sourceType = null,
            RecordType? recordType = null,
            Guid? followUpWayId = null,
            Guid? followStatusId = null,
            Guid? studentId = null,
            Guid? appUserId = null,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, record, followUpTimeMin, followUpTimeMax, nextFollowUpTimeMin, nextFollowUpTimeMax, source, sourceType, recordType, followUpWayId, followStatusId, studentId, appUserId);
            // LongCountAsync runs the filtered join as a count on the database and returns the
            // count as a long.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Same filter rules as the joined overload, applied to Follow columns directly; kept
        /// separate because the element types differ.
        /// </summary>
        protected virtual IQueryable<Follow> ApplyFilter(
            IQueryable<Follow> query,
            string filterText,
            string record = null,
            DateTime? followUpTimeMin = null,
            DateTime? followUpTimeMax = null,
            DateTime? nextFollowUpTimeMin = null,
            DateTime? nextFollowUpTimeMax = null,
            string source = null,
            SourceType? sourceType = null,
            RecordType? recordType = null)
        {
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Record.Contains(filterText) || e.Source.Contains(filterText))
                .WhereIf(!string.IsNullOrWhiteSpace(record), e => e.Record.Contains(record))
                .WhereIf(followUpTimeMin.HasValue, e => e.FollowUpTime >= followUpTimeMin.Value)
                .WhereIf(followUpTimeMax.HasValue, e => e.FollowUpTime <= followUpTimeMax.Value)
                .WhereIf(nextFollowUpTimeMin.HasValue, e => e.NextFollowUpTime >= nextFollowUpTimeMin.Value)
                .WhereIf(nextFollowUpTimeMax.HasValue, e => e.NextFollowUpTime <= nextFollowUpTimeMax.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(source), e => e.Source.Contains(source))
                .WhereIf(sourceType.HasValue, e => e.SourceType == sourceType)
                .WhereIf(recordType.HasValue, e => e.RecordType == recordType);
        }
    }
}
