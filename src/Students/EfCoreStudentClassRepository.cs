/*
 * Queries StudentClass rows through Entity Framework Core, either as filtered, sorted, paged lists
 * or as a total count. Both public methods take the same optional criteria and pass them, in the
 * same order, to one protected ApplyFilter, so a page and its total stay consistent when given
 * equal arguments. Null values and blank strings impose no condition. With no arguments at all,
 * every row is listed or counted.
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
    /// Standard create, read, update and delete come from the framework base repository; only the
    /// filtered list and count are defined here.
    /// </summary>
    public class EfCoreStudentClassRepository : EfCoreRepository<SchoolDbContext, StudentClass, Guid>, IStudentClassRepository
    {
        public EfCoreStudentClassRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Nullable booleans act as three-way switches: null ignores the column, while true or
        /// false keeps only rows with that exact value. Each Min and Max pair forms an inclusive
        /// range, and either end may be left open.
        /// </summary>
        public async Task<List<StudentClass>> GetListAsync(
            string filterText = null,
            Guid? studentId = null,
            Guid? classId = null,
            bool? isMajor = null,
            DateTime? checkInDateMin = null,
            DateTime? checkInDateMax = null,
            string checkInReason = null,
            DateTime? checkOutDateMin = null,
            DateTime? checkOutDateMax = null,
            string checkOutReason = null,
            string description = null,
            bool? isActive = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default)
        {
            // The list starts from GetQueryableAsync, while the count starts from GetDbSetAsync;
            // both then go through the same ApplyFilter.
            var query = ApplyFilter((await GetQueryableAsync()), filterText, studentId, classId, isMajor, checkInDateMin, checkInDateMax, checkInReason, checkOutDateMin, checkOutDateMax, checkOutReason, description, isActive, displayOrderMin, displayOrderMax);
            // A blank sorting string uses the default sort. Any other string is parsed by Dynamic
            // LINQ at runtime and must name StudentClass members. With the defaults skipCount 0
            // and maxResultCount int.MaxValue, PageBy leaves every matching row in the result.
            return await query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StudentClassConsts.GetDefaultSorting(false) : sorting).PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        public async Task<long> GetCountAsync(
            string filterText = null,
            Guid? studentId = null,
            Guid? classId = null,
            bool? isMajor = null,
            DateTime? checkInDateMin = null,
            DateTime? checkInDateMax = null,
            string checkInReason = null,
            DateTime? checkOutDateMin = null,
            DateTime? checkOutDateMax = null,
            string checkOutReason = null,
            string description = null,
            bool? isActive = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null,
            CancellationToken cancellationToken = default)
        {
            // The arguments are positional and must keep the same order as ApplyFilter's
            // parameters. Several of them share a type, so a swapped pair would still compile but
            // would filter the wrong column.
            var query = ApplyFilter(await GetDbSetAsync(), filterText, studentId, classId, isMajor, checkInDateMin, checkInDateMax, checkInReason, checkOutDateMin, checkOutDateMax, checkOutReason, description, isActive, displayOrderMin, displayOrderMax);
            // The token goes through GetCancellationToken here, whereas GetListAsync hands its
            // token straight to ToListAsync.
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Being protected virtual, a subclass can override this one method to change the filtering
        /// used by both the list and the count.
        /// </summary>
        protected virtual IQueryable<StudentClass> ApplyFilter(
            IQueryable<StudentClass> query,
            string filterText,
            Guid? studentId = null,
            Guid? classId = null,
            bool? isMajor = null,
            DateTime? checkInDateMin = null,
            DateTime? checkInDateMax = null,
            string checkInReason = null,
            DateTime? checkOutDateMin = null,
            DateTime? checkOutDateMax = null,
            string checkOutReason = null,
            string description = null,
            bool? isActive = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null)
        {
            // filterText matches rows whose CheckInReason, CheckOutReason or Description contains
            // it (any of the three). Every other condition is then combined with AND, including
            // the field-specific reason and description searches. Example: displayOrderMin 1 with
            // displayOrderMax 5 keeps display orders 1 through 5, while min 5 with max 1 keeps
            // nothing. The check-in and check-out date bounds are inclusive in the same way.
            return query
                    .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.CheckInReason.Contains(filterText) || e.CheckOutReason.Contains(filterText) || e.Description.Contains(filterText))
                    .WhereIf(studentId.HasValue, e => e.StudentId == studentId)
                    .WhereIf(classId.HasValue, e => e.ClassId == classId)
                    .WhereIf(isMajor.HasValue, e => e.IsMajor == isMajor)
                    .WhereIf(checkInDateMin.HasValue, e => e.CheckInDate >= checkInDateMin.Value)
                    .WhereIf(checkInDateMax.HasValue, e => e.CheckInDate <= checkInDateMax.Value)
                    .WhereIf(!string.IsNullOrWhiteSpace(checkInReason), e => e.CheckInReason.Contains(checkInReason))
                    .WhereIf(checkOutDateMin.HasValue, e => e.CheckOutDate >= checkOutDateMin.Value)
                    .WhereIf(checkOutDateMax.HasValue, e => e.CheckOutDate <= checkOutDateMax.Value)
                    .WhereIf(!string.IsNullOrWhiteSpace(checkOutReason), e => e.CheckOutReason.Contains(checkOutReason))
                    .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Description.Contains(description))
                    .WhereIf(isActive.HasValue, e => e.IsActive == isActive)
                    .WhereIf(displayOrderMin.HasValue, e => e.DisplayOrder >= displayOrderMin.Value)
                    .WhereIf(displayOrderMax.HasValue, e => e.DisplayOrder <= displayOrderMax.Value);
        }
    }
}
