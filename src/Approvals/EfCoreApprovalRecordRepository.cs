/*
 * Reads ApprovalRecord entities from SchoolDbContext through EF Core. The navigation queries
 * left-join each record to its Approver and pass the combined shape through optional filters, a
 * dynamic sort string and paging. GetListAsync runs the same text and approval filters on the bare
 * entity, with no join and no approver filter. GetCountAsync reuses the joined query and filter of
 * GetListWithNavigationPropertiesAsync, so its total matches what that list pages over.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zaltavan.School.Approvals
{
    public class EfCoreApprovalRecordRepository : EfCoreRepository<SchoolDbContext, ApprovalRecord, Guid>, IApprovalRecordRepository
    {
        public EfCoreApprovalRecordRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {

        }

        public async Task<ApprovalRecordWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
        {
            // Returns null when no record has the given id.
            return await (await GetQueryForNavigationPropertiesAsync())
                .FirstOrDefaultAsync(e => e.ApprovalRecord.Id == id, GetCancellationToken(cancellationToken));
        }

        public async Task<List<ApprovalRecordWithNavigationProperties>> GetListWithNavigationPropertiesAsync(string? filterText = null, string? record = null, string? comment = null, Guid? approvalId = null, Guid? approverId = null, string? sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, record, comment, approvalId, approverId);

            // The sort is a string parsed at runtime by System.Linq.Dynamic.Core, with a default
            // from ApprovalRecordConsts when it is blank. PageBy skips and then takes, so
            // skipCount 20 with maxResultCount 10 returns the 21st to 30th rows. The defaults of 0
            // and int.MaxValue return every filtered row.
            return await query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ApprovalRecordConsts.GetDefaultSorting(true) : sorting).PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        protected virtual async Task<IQueryable<ApprovalRecordWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            // The join ... into with DefaultIfEmpty is a left outer join. A record whose
            // ApproverId matches no Approver is still returned, with Approver set to null.
            return from approvalRecord in (await GetDbSetAsync())
                   join approver in (await GetDbContextAsync()).Approvers on approvalRecord.ApproverId equals approver.Id into approverGroup
                   from approver in approverGroup.DefaultIfEmpty()
                   select new ApprovalRecordWithNavigationProperties()
                   {
                       ApprovalRecord = approvalRecord,
                       Approver = approver
                   };
        }

        protected virtual IQueryable<ApprovalRecordWithNavigationProperties> ApplyFilter(IQueryable<ApprovalRecordWithNavigationProperties> query, string? filterText, string? record = null, string? comment = null, Guid? approvalId = null, Guid? approverId = null)
        {
            // Each WhereIf adds its predicate only when its condition holds, and the added
            // predicates combine with AND. filterText matches a substring of either Record or
            // Comment. approvalId filters whenever it is not null, even when it is Guid.Empty. A
            // null or Guid.Empty approverId adds no filter. A set approverId excludes records
            // whose approver is null.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.ApprovalRecord.Record.Contains(filterText) || e.ApprovalRecord.Comment.Contains(filterText))
                .WhereIf(!string.IsNullOrWhiteSpace(record), e => e.ApprovalRecord.Record.Contains(record))
                .WhereIf(!string.IsNullOrWhiteSpace(comment), e => e.ApprovalRecord.Comment.Contains(comment))
                .WhereIf(approvalId != null, e => e.ApprovalRecord.ApprovalId == approvalId)
                .WhereIf(approverId != null && approverId != Guid.Empty, e => e.Approver != null && e.Approver.Id == approverId);
        }

        /// <summary>
        /// Queries the entity table alone, so no approver is loaded and no approver filter is
        /// available.
        /// </summary>
        public async Task<List<ApprovalRecord>> GetListAsync(string? filterText = null, string? record = null, string? comment = null, Guid? approvalId = null, string? sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
        {
            var query = await GetQueryableAsync();
            query = ApplyFilter(query, filterText, record, comment, approvalId);

            return await query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ApprovalRecordConsts.GetDefaultSorting(false) : sorting).PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Counts over the joined query, so the approverId filter can apply. LongCountAsync returns
        /// a long.
        /// </summary>
        public async Task<long> GetCountAsync(string? filterText = null, string? record = null, string? comment = null, Guid? approvalId = null, Guid? approverId = null, CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, record, comment, approvalId, approverId);
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Applies the same rules as the joined overload, minus the approver condition, directly to
        /// ApprovalRecord fields.
        /// </summary>
        protected virtual IQueryable<ApprovalRecord> ApplyFilter(IQueryable<ApprovalRecord> query, string? filterText, string? record = null, string? comment = null, Guid? approvalId = null)
        {
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Record.Contains(filterText) || e.Comment.Contains(filterText))
                .WhereIf(!string.IsNullOrWhiteSpace(record), e => e.Record.Contains(record))
                .WhereIf(!string.IsNullOrWhiteSpace(comment), e => e.Comment.Contains(comment))
                .WhereIf(approvalId != null, e => e.ApprovalId == approvalId);
        }
    }
}
