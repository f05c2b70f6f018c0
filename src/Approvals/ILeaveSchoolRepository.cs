/*
 * Declares the leave-school queries that go beyond the generic repository. They fetch one record
 * with its Student by id, return a filtered, sorted and paged list with or without the Student,
 * and count under the same filters. CheckoutTime is filtered by a Min and Max pair, and each bound
 * may be null. The string and enum filters are optional too. Paging defaults to skip 0 and take
 * int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Approvals;

public interface ILeaveSchoolRepository : IRepository<LeaveSchool, Guid>
{
    Task<LeaveSchoolWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    Task<List<LeaveSchoolWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This method has no studentId filter, unlike the navigation list and the count.
    /// </summary>
    Task<List<LeaveSchool>> GetListAsync(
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
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Same filters as the navigation list, studentId included, without sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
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
        CancellationToken cancellationToken = default);
}
