/*
 * Declares the bunk queries that go beyond the generic repository. They fetch one bunk with its
 * Room by id, return a filtered, sorted and paged list with or without the Room, and count under
 * the same filters. Check-in and check-out times each come as a Min and Max pair, and each bound
 * may be null on its own. The Guid, status and text filters are optional too. Paging defaults to
 * skip 0 and take int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Bunks;

public interface IBunkRepository : IRepository<Bunk, Guid>
{
    /// <summary>
    /// Looks a bunk up by its Guid and returns it together with its Room.
    /// </summary>
    Task<BunkWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    Task<List<BunkWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string filterText = null,
        string number = null,
        string name = null,
        string description = null,
        Guid? userId = null,
        Guid? studentId = null,
        Guid? staffId = null,
        BunkStatus? state = null,
        DateTime? checkinTimeMin = null,
        DateTime? checkinTimeMax = null,
        DateTime? checkoutTimeMin = null,
        DateTime? checkoutTimeMax = null,
        Guid? roomId = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the navigation list and the count, this method takes no roomId filter.
    /// </summary>
    Task<List<Bunk>> GetListAsync(
        string filterText = null,
        string number = null,
        string name = null,
        string description = null,
        Guid? userId = null,
        Guid? studentId = null,
        Guid? staffId = null,
        BunkStatus? state = null,
        DateTime? checkinTimeMin = null,
        DateTime? checkinTimeMax = null,
        DateTime? checkoutTimeMin = null,
        DateTime? checkoutTimeMax = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the navigation list's filters, roomId included, without sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        string number = null,
        string name = null,
        string description = null,
        Guid? userId = null,
        Guid? studentId = null,
        Guid? staffId = null,
        BunkStatus? state = null,
        DateTime? checkinTimeMin = null,
        DateTime? checkinTimeMax = null,
        DateTime? checkoutTimeMin = null,
        DateTime? checkoutTimeMax = null,
        Guid? roomId = null,
        CancellationToken cancellationToken = default);
}
