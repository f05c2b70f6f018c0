/*
 * Declares the approver queries that go beyond the generic repository. They fetch one approver
 * with its AppUser by id, return a filtered, sorted and paged list with or without that user, and
 * count under the same filters. The type and status filters are nullable enums, so a caller can
 * leave either unset. Paging defaults to skip 0 and take int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Approvals;

public interface IApproverRepository : IRepository<Approver, Guid>
{
    Task<ApproverWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    Task<List<ApproverWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        ApprovalType? approvalType = null,
        ApprovalStatus? approvalState = null,
        string? approvalComment = null,
        string? approvalRecord = null,
        Guid? approvalId = null,
        Guid? approverId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This method has no approverId filter, unlike the navigation list and the count.
    /// </summary>
    Task<List<Approver>> GetListAsync(
        string? filterText = null,
        ApprovalType? approvalType = null,
        ApprovalStatus? approvalState = null,
        string? approvalComment = null,
        string? approvalRecord = null,
        Guid? approvalId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same filters as the navigation list, approverId included, minus sorting and
    /// paging, so a total can be matched to a page's filters.
    /// </summary>
    Task<long> GetCountAsync(
        string? filterText = null,
        ApprovalType? approvalType = null,
        ApprovalStatus? approvalState = null,
        string? approvalComment = null,
        string? approvalRecord = null,
        Guid? approvalId = null,
        Guid? approverId = null,
        CancellationToken cancellationToken = default);
}
