/*
 * Declares the approval-record queries that go beyond the generic repository. They fetch one
 * record with its Approver by id, return a filtered, sorted and paged list with or without the
 * Approver, and count under the list's filters. Each filter is optional and defaults to null.
 * Paging defaults to skipping none and taking up to int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Approvals;

public interface IApprovalRecordRepository : IRepository<ApprovalRecord, Guid>
{
    Task<ApprovalRecordWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default);

    Task<List<ApprovalRecordWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        string? record = null,
        string? comment = null,
        Guid? approvalId = null,
        Guid? approverId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the navigation list and the count, this method takes no approverId filter.
    /// </summary>
    Task<List<ApprovalRecord>> GetListAsync(
        string? filterText = null,
        string? record = null,
        string? comment = null,
        Guid? approvalId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the navigation list's filters without sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
        string? filterText = null,
        string? record = null,
        string? comment = null,
        Guid? approvalId = null,
        Guid? approverId = null,
        CancellationToken cancellationToken = default);
}
