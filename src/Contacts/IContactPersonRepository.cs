/*
 * Declares the ContactPerson queries that go beyond the generic repository: one contact with its
 * related rows by id, a filtered and paged list in that shape, a plain filtered list, and a count.
 * The count takes the same filters as the related-rows list, studentId included, so a caller can
 * fetch a page and its total with matching arguments. With the defaults, paging starts at row 0
 * and allows int.MaxValue rows, so a call with no arguments asks for every row.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Contacts;

public interface IContactPersonRepository : IRepository<ContactPerson, Guid>
{
    Task<ContactPersonWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    Task<List<ContactPersonWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        ContactPersonType? contactPersonType = null,
        string? phoneNumber = null,
        string? description = null,
        bool? isPrimary = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? studentId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes no studentId, so it cannot narrow results to one student's contacts;
    /// GetListWithNavigationPropertiesAsync can.
    /// </summary>
    Task<List<ContactPerson>> GetListAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        ContactPersonType? contactPersonType = null,
        string? phoneNumber = null,
        string? description = null,
        bool? isPrimary = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    Task<long> GetCountAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        ContactPersonType? contactPersonType = null,
        string? phoneNumber = null,
        string? description = null,
        bool? isPrimary = null,
        int? displayOrderMin = null,
        int? displayOrderMax = null,
        Guid? studentId = null,
        CancellationToken cancellationToken = default);
}
