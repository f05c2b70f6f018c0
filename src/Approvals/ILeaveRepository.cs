/*
 * Declares the leave queries that go beyond the generic repository. They fetch one leave by id in
 * its wrapper, return a filtered, sorted and paged list either in that wrapper or as bare
 * entities, and count under the same filters. Begin, end and closed times and the duration each
 * come as a Min and Max pair, and each bound may be left null on its own. The type and status
 * filters are nullable enums. Paging defaults to skip 0 and take int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Approvals;

public interface ILeaveRepository : IRepository<Leave, Guid>
{
    /// <summary>
    /// Returns LeaveWithNavigationProperties, which holds only the Leave itself and no related
    /// entity.
    /// </summary>
    Task<LeaveWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default);

    Task<List<LeaveWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string filterText = null,
        string number = null,
        LeaveType? leaveType = null,
        DateTime? beginTimeMin = null,
        DateTime? beginTimeMax = null,
        DateTime? endTimeMin = null,
        DateTime? endTimeMax = null,
        DateTime? closedTimeMin = null,
        DateTime? closedTimeMax = null,
        double? durationMin = null,
        double? durationMax = null,
        string reason = null,
        LeaveStatus? leaveState = null,
        ApprovalStatus? approvalState = null,
        Guid? applicantId = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the navigation list and the count, this method takes no applicantId filter.
    /// </summary>
    Task<List<Leave>> GetListAsync(
        string filterText = null,
        string number = null,
        LeaveType? leaveType = null,
        DateTime? beginTimeMin = null,
        DateTime? beginTimeMax = null,
        DateTime? endTimeMin = null,
        DateTime? endTimeMax = null,
        DateTime? closedTimeMin = null,
        DateTime? closedTimeMax = null,
        double? durationMin = null,
        double? durationMax = null,
        string reason = null,
        LeaveStatus? leaveState = null,
        ApprovalStatus? approvalState = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the navigation list's filters, applicantId included, without sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        string number = null,
        LeaveType? leaveType = null,
        DateTime? beginTimeMin = null,
        DateTime? beginTimeMax = null,
        DateTime? endTimeMin = null,
        DateTime? endTimeMax = null,
        DateTime? closedTimeMin = null,
        DateTime? closedTimeMax = null,
        double? durationMin = null,
        double? durationMax = null,
        string reason = null,
        LeaveStatus? leaveState = null,
        ApprovalStatus? approvalState = null,
        Guid? applicantId = null,
        CancellationToken cancellationToken = default);
}
