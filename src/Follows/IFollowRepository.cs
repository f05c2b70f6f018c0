/*
 * Declares the Follow queries that go beyond the generic repository: one Follow with its way,
 * status, student and user by id, a filtered and paged list in that shape, a plain filtered list,
 * and a count. Time filters come as min and max pairs for FollowUpTime and NextFollowUpTime, and
 * the enum filters take SourceType and RecordType. GetCountAsync accepts exactly the filters of
 * the related-rows list, so a page and its total can use the same arguments; with no arguments,
 * paging starts at 0 and allows int.MaxValue rows.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Follows;

public interface IFollowRepository : IRepository<Follow, Guid>
{
    Task<FollowWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    Task<List<FollowWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string filterText = null,
        string record = null,
        DateTime? followUpTimeMin = null,
        DateTime? followUpTimeMax = null,
        DateTime? nextFollowUpTimeMin = null,
        DateTime? nextFollowUpTimeMax = null,
        string source = null,
        SourceType? sourceType = null,
        RecordType? recordType = null,
        Guid? followUpWayId = null,
        Guid? followStatusId = null,
        Guid? studentId = null,
        Guid? appUserId = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Has no id filters for way, status, student or user, so those narrowings need the
    /// related-rows list.
    /// </summary>
    Task<List<Follow>> GetListAsync(
        string filterText = null,
        string record = null,
        DateTime? followUpTimeMin = null,
        DateTime? followUpTimeMax = null,
        DateTime? nextFollowUpTimeMin = null,
        DateTime? nextFollowUpTimeMax = null,
        string source = null,
        SourceType? sourceType = null,
        RecordType? recordType = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    Task<long> GetCountAsync(
        string filterText = null,
        string record = null,
        DateTime? followUpTimeMin = null,
        DateTime? followUpTimeMax = null,
        DateTime? nextFollowUpTimeMin = null,
        DateTime? nextFollowUpTimeMax = null,
        string source = null,
        SourceType? sourceType = null,
        RecordType? recordType = null,
        Guid? followUpWayId = null,
        Guid? followStatusId = null,
        Guid? studentId = null,
        Guid? appUserId = null,
        CancellationToken cancellationToken = default);
}
