/*
 * Declares how StudentClass rows are queried, on top of IRepository's basic operations. The
 * filters cover the student, class, isMajor and isActive flags, check-in and check-out date ranges
 * with their reasons, a description and a display-order range. The list and the count share one
 * filter set, so a page and its total can be fetched for the same criteria.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Students;

public interface IStudentClassRepository : IRepository<StudentClass, Guid>
{
    /// <summary>
    /// Each filter defaults to null, and paging defaults to skipCount 0 with an int.MaxValue limit,
    /// so a call with no arguments requests no filter and no page limit.
    /// </summary>
    Task<List<StudentClass>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This mirrors every filter of GetListAsync but takes no sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
