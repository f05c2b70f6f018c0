/*
 * Reads ClassStaff records through Entity Framework Core, either alone or left-joined with their
 * Class and Staff rows, with optional filters, dynamic sorting and paging.
 * GetQueryForNavigationPropertiesAsync builds the joined query and the navigation-aware
 * ApplyFilter narrows it. GetListWithNavigationPropertiesAsync and GetCountAsync both run that
 * same pipeline, so a page and its total count are computed over the same rows. GetListAsync takes
 * the plain entity path through a second ApplyFilter overload that has no class or staff criteria.
 * Sort strings are parsed at runtime by System.Linq.Dynamic.Core and fall back to
 * ClassStaffConsts.GetDefaultSorting when blank.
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

namespace Zaltavan.School.Classes
{
    /// <summary>
    /// Derives from ABP's generic EF Core repository keyed by Guid, which supplies GetDbSetAsync,
    /// GetDbContextAsync and GetQueryableAsync used below.
    /// </summary>
    public class EfCoreClassStaffRepository : EfCoreRepository<SchoolDbContext, ClassStaff, Guid>, IClassStaffRepository
    {
        public EfCoreClassStaffRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Projects the row with this id, filling Class and Staff from correlated FirstOrDefault
        /// subqueries, so a missing class or staff row leaves that property null instead of
        /// dropping the record. The null-forgiving operator does not stop the result from being
        /// null when no row has this id.
        /// </summary>
        public virtual async Task<ClassStaffWithNavigationProperties> GetWithNavigationPropertiesAsync(
            Guid id,
            CancellationToken cancellationToken = default)
        {
            // The context is fetched once so the projection's subqueries read the Classes and
            // Staffs sets of the same context as the ClassStaff set.
            var dbContext = await GetDbContextAsync();
            return (await GetDbSetAsync()).Where(x => x.Id == id)
                .Select(x => new ClassStaffWithNavigationProperties
                {
                    ClassStaff = x,
                    Class = dbContext.Classes.FirstOrDefault(c => c.Id == x.ClassId),
                    Staff = dbContext.Staffs.FirstOrDefault(s => s.Id == x.StaffId),
                }).FirstOrDefault()!;
        }

        public virtual async Task<List<ClassStaffWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
            string? filterText = null,
            bool? isClassAdviser = null,
            bool? isHeadTeacher = null,
            bool? isAssistantTeacher = null,
            string? description = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null,
            Guid? subjectId = null,
            Guid? classId = null,
            Guid? staffId = null,
            string? sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, isClassAdviser, isHeadTeacher, isAssistantTeacher, description, displayOrderMin, displayOrderMax, subjectId, classId, staffId);
            // The sort text is parsed against ClassStaffWithNavigationProperties, so it must name
            // members reachable from that shape, which is why GetDefaultSorting is asked for the
            // navigation form with true.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ClassStaffConsts.GetDefaultSorting(true) : sorting!);
            // PageBy skips then takes in sort order: skipCount 20 with maxResultCount 10 returns
            // rows 21 to 30, and the defaults 0 and int.MaxValue return the whole filtered set.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        protected virtual async Task<IQueryable<ClassStaffWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            // Each join into a group followed by DefaultIfEmpty is a left outer join, so a
            // ClassStaff whose ClassId or StaffId has no matching row still appears, with Class or
            // Staff set to null.
            return from classStaff in (await GetDbSetAsync())
                   join @class in (await GetDbContextAsync()).Classes on classStaff.ClassId equals @class.Id into classes
                   from @class in classes.DefaultIfEmpty()
                   join staff in (await GetDbContextAsync()).Staffs on classStaff.StaffId equals staff.Id into staffJoin
                   from staff in staffJoin.DefaultIfEmpty()
                   select new ClassStaffWithNavigationProperties
                   {
                       ClassStaff = classStaff,
                       Class = @class,
                       Staff = staff
                   };
        }

        /// <summary>
        /// Each WhereIf adds its predicate only when its condition holds, so a null argument leaves
        /// that field unfiltered. filterText and description both test Description with Contains,
        /// so passing both keeps only rows whose Description contains both strings.
        /// </summary>
        protected virtual IQueryable<ClassStaffWithNavigationProperties> ApplyFilter(
            IQueryable<ClassStaffWithNavigationProperties> query,
            string? filterText,
            bool? isClassAdviser = null,
            bool? isHeadTeacher = null,
            bool? isAssistantTeacher = null,
            string? description = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null,
            Guid? subjectId = null,
            Guid? classId = null,
            Guid? staffId = null)
        {
            // classId and staffId match through the joined Class and Staff rather than the foreign
            // keys, and Guid.Empty is treated like null; when a classId is given, rows whose Class
            // join came back null are excluded.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.ClassStaff.Description.Contains(filterText!))
                .WhereIf(isClassAdviser.HasValue, e => e.ClassStaff.IsClassAdviser == isClassAdviser)
                .WhereIf(isHeadTeacher.HasValue, e => e.ClassStaff.IsHeadTeacher == isHeadTeacher)
                .WhereIf(isAssistantTeacher.HasValue, e => e.ClassStaff.IsAssistantTeacher == isAssistantTeacher)
                .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.ClassStaff.Description.Contains(description!))
                .WhereIf(displayOrderMin.HasValue, e => e.ClassStaff.DisplayOrder >= displayOrderMin!.Value)
                .WhereIf(displayOrderMax.HasValue, e => e.ClassStaff.DisplayOrder <= displayOrderMax!.Value)
                .WhereIf(subjectId.HasValue, e => e.ClassStaff.SubjectId == subjectId)
                .WhereIf(classId != null && classId != Guid.Empty, e => e.Class != null && e.Class.Id == classId)
                .WhereIf(staffId != null && staffId != Guid.Empty, e => e.Staff != null && e.Staff.Id == staffId);
        }

        /// <summary>
        /// Queries bare ClassStaff entities with no joins, so there are no classId or staffId
        /// parameters, and the sort text is parsed against ClassStaff itself, hence
        /// GetDefaultSorting(false).
        /// </summary>
        public virtual async Task<List<ClassStaff>> GetListAsync(
            string? filterText = null,
            bool? isClassAdviser = null,
            bool? isHeadTeacher = null,
            bool? isAssistantTeacher = null,
            string? description = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null,
            Guid? subjectId = null,
            string? sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryableAsync();
            query = ApplyFilter(query, filterText, isClassAdviser, isHeadTeacher, isAssistantTeacher, description, displayOrderMin, displayOrderMax, subjectId);
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ClassStaffConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Uses the same joined query and filter as GetListWithNavigationPropertiesAsync but skips
        /// sorting and paging, giving the total count behind a page of that listing.
        /// </summary>
        public virtual async Task<long> GetCountAsync(
            string? filterText = null,
            bool? isClassAdviser = null,
            bool? isHeadTeacher = null,
            bool? isAssistantTeacher = null,
            string? description = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null,
            Guid? subjectId = null,
            Guid? classId = null,
            Guid? staffId = null,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, isClassAdviser, isHeadTeacher, isAssistantTeacher, description, displayOrderMin, displayOrderMax, subjectId, classId, staffId);
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Repeats the navigation overload's criteria against the bare entity, so plain and
        /// navigation listings select the same rows for the same arguments. Min and max both apply,
        /// so displayOrderMin 5 with displayOrderMax 3 matches nothing.
        /// </summary>
        protected virtual IQueryable<ClassStaff> ApplyFilter(
            IQueryable<ClassStaff> query,
            string? filterText = null,
            bool? isClassAdviser = null,
            bool? isHeadTeacher = null,
            bool? isAssistantTeacher = null,
            string? description = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null,
            Guid? subjectId = null)
        {
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Description.Contains(filterText!))
                .WhereIf(isClassAdviser.HasValue, e => e.IsClassAdviser == isClassAdviser)
                .WhereIf(isHeadTeacher.HasValue, e => e.IsHeadTeacher == isHeadTeacher)
                .WhereIf(isAssistantTeacher.HasValue, e => e.IsAssistantTeacher == isAssistantTeacher)
                .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Description.Contains(description!))
                .WhereIf(displayOrderMin.HasValue, e => e.DisplayOrder >= displayOrderMin!.Value)
                .WhereIf(displayOrderMax.HasValue, e => e.DisplayOrder <= displayOrderMax!.Value)
                .WhereIf(subjectId.HasValue, e => e.SubjectId == subjectId);
        }
    }
}
