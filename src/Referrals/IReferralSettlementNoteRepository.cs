/*
 * Declares searches over settlement notes. Notes can be returned with their parent
 * ReferralSettlement or on their own, and counted with the joined search's filters.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Referrals;

public interface IReferralSettlementNoteRepository : IRepository<ReferralSettlementNote, Guid>
{
    Task<ReferralSettlementNoteWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Adds referralSettlementId to the filters, which GetListAsync lacks, and pairs each note with
    /// its settlement.
    /// </summary>
    Task<List<ReferralSettlementNoteWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        string? note = null,
        Guid? referralSettlementId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    Task<List<ReferralSettlementNote>> GetListAsync(
        string? filterText = null,
        string? note = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Uses the same filters as GetListWithNavigationPropertiesAsync, so counts line up with its
    /// pages.
    /// </summary>
    Task<long> GetCountAsync(
        string? filterText = null,
        string? note = null,
        Guid? referralSettlementId = null,
        CancellationToken cancellationToken = default);
}
