/*
 * Declares the class-staff queries that go beyond the generic repository. They fetch one link with
 * its Class and Staff by id, return a filtered, sorted and paged list with or without them, and
 * count under the same filters. The three role flags are nullable booleans, so each can be left
 * unset. Display order comes as a Min and Max pair. Paging defaults to skip 0 and take
 * int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Classes;

public interface IClassStaffRepository : IRepository<ClassStaff, Guid>
{
    Task<ClassStaffWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    Task<List<ClassStaffWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        bool? isClassAdviser = null,
        bool? isHeadTeacher = null,
        bool? isAssistantTeacher = null,
        string? description = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? subjectId = null,
        Guid? classId = null,
        Guid? staffId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the navigation list and the count, this method takes no classId or staffId filter.
    /// </summary>
    Task<List<ClassStaff>> GetListAsync(
        string? filterText = null,
        bool? isClassAdviser = null,
        bool? isHeadTeacher = null,
        bool? isAssistantTeacher = null,
        string? description = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? subjectId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the navigation list's filters, classId and staffId included, without sorting or
    /// paging.
    /// </summary>
    Task<long> GetCountAsync(
        string? filterText = null,
        bool? isClassAdviser = null,
        bool? isHeadTeacher = null,
        bool? isAssistantTeacher = null,
        string? description = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? subjectId = null,
        Guid? classId = null,
        Guid? staffId = null,
        CancellationToken cancellationToken = default);
}
