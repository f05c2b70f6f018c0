/*
 * Reads referral settlement notes from the EF Core context, either alone or paired with the
 * settlement each one references. The list and count methods each build an IQueryable, narrow it
 * through one of the two ApplyFilter overloads, and run it in the database. Only the list methods
 * then sort it by a dynamic ordering string and page it. The count reuses the joined query and the
 * same filter, so totals match the joined list. Both filterText and note match as substrings of
 * the note text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zaltavan.School.Referrals;

/// <summary>
/// Inherits the generic repository members from the base class and adds filtered, sorted and paged
/// reads.
/// </summary>
public class EfCoreReferralSettlementNoteRepository : EfCoreRepository<SchoolDbContext, ReferralSettlementNote, Guid>, IReferralSettlementNoteRepository
{
    public EfCoreReferralSettlementNoteRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {

    }

    /// <summary>
    /// Returns null when no note has this id. A found note whose settlement is missing still comes
    /// back, with ReferralSettlement null, because the query is a left join.
    /// </summary>
    public async Task<ReferralSettlementNoteWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default)
    {
        return await (await GetQueryForNavigationPropertiesAsync())
            .FirstOrDefaultAsync(e => e.ReferralSettlementNote.Id == id, GetCancellationToken(cancellationToken));
    }

    public async Task<List<ReferralSettlementNoteWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        string? note = null,
        Guid? referralSettlementId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, note, referralSettlementId);
        // A null, empty or whitespace sorting string falls back to the default ordering. Any other
        // string is parsed by System.Linq.Dynamic.Core, so it must name members reachable from the
        // projected type.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ReferralSettlementNoteConsts.GetDefaultSorting(true) : sorting);
        // Sorting runs before paging so that pages follow one order; skipCount 20 with
        // maxResultCount 10 yields rows 21 to 30.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    protected virtual async Task<IQueryable<ReferralSettlementNoteWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        // The join into a group followed by DefaultIfEmpty makes a left join. It keeps every note
        // even when no settlement matches its ReferralSettlementId, leaving ReferralSettlement
        // null.
        return from referralSettlementNote in (await GetDbSetAsync())
            join referralSettlement in (await GetDbContextAsync()).ReferralSettlements on referralSettlementNote.ReferralSettlementId equals referralSettlement.Id into referralSettlements
            from referralSettlement in referralSettlements.DefaultIfEmpty()
            select new ReferralSettlementNoteWithNavigationProperties
            {
                ReferralSettlementNote = referralSettlementNote,
                ReferralSettlement = referralSettlement
            };
    }

    protected virtual IQueryable<ReferralSettlementNoteWithNavigationProperties> ApplyFilter(
        IQueryable<ReferralSettlementNoteWithNavigationProperties> query,
        string? filterText,
        string? note = null,
        Guid? referralSettlementId = null)
    {
        // Each WhereIf adds its condition only when its flag holds, so blank strings and a null or
        // empty Guid impose no restriction; the filters that are set combine with AND. With the id
        // filter set, notes that have no joined settlement drop out because of the null check.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.ReferralSettlementNote.Note.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(note), e => e.ReferralSettlementNote.Note.Contains(note))
            .WhereIf(referralSettlementId != null && referralSettlementId != Guid.Empty, e => e.ReferralSettlement != null && e.ReferralSettlement.Id == referralSettlementId);
    }

    /// <summary>
    /// Unlike the joined list, this works on notes alone, with no join and no settlement id filter.
    /// </summary>
    public async Task<List<ReferralSettlementNote>> GetListAsync(
        string? filterText = null,
        string? note = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryableAsync();
        query = ApplyFilter(query, filterText, note);
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ReferralSettlementNoteConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    public async Task<long> GetCountAsync(
        string? filterText = null,
        string? note = null,
        Guid? referralSettlementId = null,
        CancellationToken cancellationToken = default)
    {
        // Uses the joined query with the same filter as the joined list, so the total fits its
        // pages; sorting and paging are left out.
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, note, referralSettlementId);
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    protected virtual IQueryable<ReferralSettlementNote> ApplyFilter(
        IQueryable<ReferralSettlementNote> query,
        string? filterText,
        string? note = null)
    {
        // Applies the same substring rules on Note as the joined overload, without the settlement
        // id condition.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Note.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(note), e => e.Note.Contains(note));
    }
}
