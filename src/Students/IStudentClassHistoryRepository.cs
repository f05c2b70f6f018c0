/*
 * Declares how StudentClassHistory rows are queried, on top of IRepository's basic operations. The
 * filters cover the student, class, reason, change-time range and change type. The list and the
 * count take the same filters, so a page and its total can be fetched for one set of criteria.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Students;

public interface IStudentClassHistoryRepository : IRepository<StudentClassHistory, Guid>
{
    /// <summary>
    /// Paging defaults to skipCount 0 and maxResultCount int.MaxValue, so a caller that leaves both
    /// out requests no page limit.
    /// </summary>
    Task<List<StudentClassHistory>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This mirrors every filter of GetListAsync but takes no sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        Guid? studentId = null,
        Guid? classId = null,
        string reason = null,
        DateTime? changedTimeMin = null,
        DateTime? changedTimeMax = null,
        StudentClassChangeType? changeType = null,
        CancellationToken cancellationToken = default);
}
