/*
 * Declares the leave-change queries that go beyond the generic repository. They fetch one change
 * with its Leave by id, return a filtered, sorted and paged list with or without the Leave, and
 * count under the same filters. ChangeTime is filtered by a Min and Max pair, and either bound may
 * be left null. Paging defaults to skip 0 and take int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Approvals;

public interface ILeaveChangeRepository : IRepository<LeaveChange, Guid>
{
    Task<LeaveChangeWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    Task<List<LeaveChangeWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        LeaveStatus? leaveState = null,
        LeaveChangeReason? leaveChangeReason = null,
        DateTime? changeTimeMin = null,
        DateTime? changeTimeMax = null,
        Guid? leaveId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Lacks the leaveId filter that the navigation list and the count take.
    /// </summary>
    Task<List<LeaveChange>> GetListAsync(
        string? filterText = null,
        LeaveStatus? leaveState = null,
        LeaveChangeReason? leaveChangeReason = null,
        DateTime? changeTimeMin = null,
        DateTime? changeTimeMax = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Same filters as the navigation list, leaveId included, without sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
        string? filterText = null,
        LeaveStatus? leaveState = null,
        LeaveChangeReason? leaveChangeReason = null,
        DateTime? changeTimeMin = null,
        DateTime? changeTimeMax = null,
        Guid? leaveId = null,
        CancellationToken cancellationToken = default);
}
