/*
 * Reads leave-school records from SchoolDbContext through an Entity Framework Core repository,
 * either as bare entities or paired with their student. Each list method and the count builds a
 * query and narrows it with an ApplyFilter overload. The list methods then sort by a caller string
 * or a default and page the result. GetWithNavigationPropertiesAsync,
 * GetListWithNavigationPropertiesAsync and GetCountAsync share one joined row shape and one
 * filter. GetListAsync filters the entity set directly and cannot filter by student.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.Students;

namespace Zaltavan.School.Approvals
{
    public class EfCoreLeaveSchoolRepository : EfCoreRepository<SchoolDbContext, LeaveSchool, Guid>, ILeaveSchoolRepository
    {
        public EfCoreLeaveSchoolRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {

        }

        public async Task<LeaveSchoolWithNavigationProperties> GetWithNavigationPropertiesAsync(
            Guid id,
            CancellationToken cancellationToken = default)
        {
            // Returns null when no record has that id. A record whose student is missing still
            // comes back, with Student null, because of the left join.
            return await (await GetQueryForNavigationPropertiesAsync())
                .FirstOrDefaultAsync(e => e.LeaveSchool.Id == id, GetCancellationToken(cancellationToken));
        }

        public async Task<List<LeaveSchoolWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
            string filterText = null,
            string number = null,
            LeaveSchoolType? leaveSchoolType = null,
            DateTime? checkoutTimeMin = null,
            DateTime? checkoutTimeMax = null,
            ApprovalStatus? approvalState = null,
            string reason = null,
            string remark = null,
            string checkCode = null,
            Guid? studentId = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            // Each filter argument left null or blank adds no condition, so a call with no filters
            // returns every record.
            query = ApplyFilter(query, filterText, number, leaveSchoolType, checkoutTimeMin, checkoutTimeMax, approvalState, reason, remark, checkCode, studentId);
            // Dynamic LINQ parses the sorting text against LeaveSchoolWithNavigationProperties, so
            // member paths must go through its LeaveSchool or Student properties. A blank value
            // falls back to the default from LeaveSchoolConsts.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? LeaveSchoolConsts.GetDefaultSorting(true) : sorting);
            // PageBy skips and then takes: skipCount 20 with maxResultCount 10 yields the 21st
            // through 30th sorted rows. The int.MaxValue default leaves the page unbounded.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        protected virtual async Task<IQueryable<LeaveSchoolWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            // The into clause plus DefaultIfEmpty makes this a left join. A leave-school row whose
            // StudentId matches no student is kept with Student null rather than dropped.
            return from leaveSchool in (await GetDbSetAsync())
                   join student in (await GetDbContextAsync()).Students on leaveSchool.StudentId equals student.Id into students
                   from student in students.DefaultIfEmpty()
                   select new LeaveSchoolWithNavigationProperties
                   {
                       LeaveSchool = leaveSchool,
                       Student = student
                   };
        }

        /// <summary>
        /// Each WhereIf adds its predicate only when its condition holds, and the added predicates
        /// combine with AND.
        /// </summary>
        protected virtual IQueryable<LeaveSchoolWithNavigationProperties> ApplyFilter(
            IQueryable<LeaveSchoolWithNavigationProperties> query,
            string filterText,
            string number = null,
            LeaveSchoolType? leaveSchoolType = null,
            DateTime? checkoutTimeMin = null,
            DateTime? checkoutTimeMax = null,
            ApprovalStatus? approvalState = null,
            string reason = null,
            string remark = null,
            string checkCode = null,
            Guid? studentId = null)
        {
            // filterText matches when any of Number, Reason, Remark or CheckCode contains it as a
            // substring. Both checkout-time bounds are inclusive. The student condition is skipped
            // for null or Guid.Empty; when it applies, rows whose student did not join are
            // dropped.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.LeaveSchool.Number.Contains(filterText) || e.LeaveSchool.Reason.Contains(filterText) || e.LeaveSchool.Remark.Contains(filterText) || e.LeaveSchool.CheckCode.Contains(filterText))
                    .WhereIf(!string.IsNullOrWhiteSpace(number), e => e.LeaveSchool.Number.Contains(number))
                    .WhereIf(leaveSchoolType.HasValue, e => e.LeaveSchool.LeaveSchoolType == leaveSchoolType)
                    .WhereIf(checkoutTimeMin.HasValue, e => e.LeaveSchool.CheckoutTime >= checkoutTimeMin.Value)
                    .WhereIf(checkoutTimeMax.HasValue, e => e.LeaveSchool.CheckoutTime <= checkoutTimeMax.Value)
                    .WhereIf(approvalState.HasValue, e => e.LeaveSchool.ApprovalState == approvalState)
                    .WhereIf(!string.IsNullOrWhiteSpace(reason), e => e.LeaveSchool.Reason.Contains(reason))
                    .WhereIf(!string.IsNullOrWhiteSpace(remark), e => e.LeaveSchool.Remark.Contains(remark))
                    .WhereIf(!string.IsNullOrWhiteSpace(checkCode), e => e.LeaveSchool.CheckCode.Contains(checkCode))
                    .WhereIf(studentId != null && studentId != Guid.Empty, e => e.Student != null && e.Student.Id == studentId);
        }
        public async Task<List<LeaveSchool>> GetListAsync(
            string filterText = null,
            string number = null,
            LeaveSchoolType? leaveSchoolType = null,
            DateTime? checkoutTimeMin = null,
            DateTime? checkoutTimeMax = null,
            ApprovalStatus? approvalState = null,
            string reason = null,
            string remark = null,
            string checkCode = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // Starts from the plain entity queryable, so the entity overload of ApplyFilter is
            // chosen and there is no student condition.
            var query = ApplyFilter((await GetQueryableAsync()), filterText, number, leaveSchoolType, checkoutTimeMin, checkoutTimeMax, approvalState, reason, remark, checkCode);
            // Here the sorting text resolves against LeaveSchool members directly, so a string
            // written for the joined query does not fit. The default is requested with false.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? LeaveSchoolConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        public async Task<long> GetCountAsync(
            string filterText = null,
            string number = null,
            LeaveSchoolType? leaveSchoolType = null,
            DateTime? checkoutTimeMin = null,
            DateTime? checkoutTimeMax = null,
            ApprovalStatus? approvalState = null,
            string reason = null,
            string remark = null,
            string checkCode = null,
            Guid? studentId = null,
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            // Uses the same joined query and filter as GetListWithNavigationPropertiesAsync,
            // studentId included, so this total matches that method's unpaged result.
            query = ApplyFilter(query, filterText, number, leaveSchoolType, checkoutTimeMin, checkoutTimeMax, approvalState, reason, remark, checkCode, studentId);
            // Counts on the database without sorting or paging.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        protected virtual IQueryable<LeaveSchool> ApplyFilter(
            IQueryable<LeaveSchool> query,
            string filterText,
            string number = null,
            LeaveSchoolType? leaveSchoolType = null,
            DateTime? checkoutTimeMin = null,
            DateTime? checkoutTimeMax = null,
            ApprovalStatus? approvalState = null,
            string reason = null,
            string remark = null,
            string checkCode = null)
        {
            // Applies the same predicates as the joined overload straight to LeaveSchool columns,
            // without the student condition.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Number.Contains(filterText) || e.Reason.Contains(filterText) || e.Remark.Contains(filterText) || e.CheckCode.Contains(filterText))
                .WhereIf(!string.IsNullOrWhiteSpace(number), e => e.Number.Contains(number))
                .WhereIf(leaveSchoolType.HasValue, e => e.LeaveSchoolType == leaveSchoolType)
                .WhereIf(checkoutTimeMin.HasValue, e => e.CheckoutTime >= checkoutTimeMin.Value)
                .WhereIf(checkoutTimeMax.HasValue, e => e.CheckoutTime <= checkoutTimeMax.Value)
                .WhereIf(approvalState.HasValue, e => e.ApprovalState == approvalState)
                .WhereIf(!string.IsNullOrWhiteSpace(reason), e => e.Reason.Contains(reason))
                .WhereIf(!string.IsNullOrWhiteSpace(remark), e => e.Remark.Contains(remark))
                .WhereIf(!string.IsNullOrWhiteSpace(checkCode), e => e.CheckCode.Contains(checkCode));
        }
    }
}
