/*
 * Queries salary records through Entity Framework Core, either on their own or left-joined to
 * their staff and pay structure rows. Each list and count method builds a query and narrows it
 * through one of two parallel ApplyFilter overloads. The list methods then order the query by a
 * dynamic sort string and page it before it runs against the database.
 * GetListWithNavigationPropertiesAsync and GetCountAsync share the joined query and the same
 * filter arguments, so a count describes the full set that the joined list pages through.
 * GetListAsync works on bare salaries and cannot filter by staff or pay structure.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Zaltavan.School;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
namespace Zaltavan.School.Salaries
{
    /// <summary>
    /// Inherits the create, read, update and delete operations for Salary keyed by Guid from the
    /// ABP base repository; the members declared here add only filtered, sorted and paged reads on
    /// top of them.
    /// </summary>
    public class EfCoreSalaryRepository
        : EfCoreRepository<SchoolDbContext, Salary, Guid>, ISalaryRepository
    {
        public EfCoreSalaryRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Reuses the joined query, so the result carries the staff and pay structure next to the
        /// salary, and either of those is null when the salary points at no existing row.
        /// </summary>
        public async Task<SalaryWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
        {
            // Returns null rather than throwing when no salary has this id.
            return await (await GetQueryForNavigationPropertiesAsync()).FirstOrDefaultAsync(e => e.Salary.Id == id, GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Every filter parameter is optional, and the ones supplied combine with AND. Leaving a
        /// parameter null, or leaving a text parameter blank, drops that condition. With the
        /// defaults of skipCount 0 and maxResultCount int.MaxValue, every matching row comes back
        /// in one list.
        /// </summary>
        public async Task<List<SalaryWithNavigationProperties>> GetListWithNavigationPropertiesAsync(string? filterText = null, string? name = null, string? displayName = null, DateTime? dateMin = null, DateTime? dateMax = null, string? description = null, decimal? salaryBeforeTaxMin = null, decimal? salaryBeforeTaxMax = null, decimal? individualIncomeTaxMin = null, decimal? individualIncomeTaxMax = null, decimal? otherDeductedMin = null, decimal? otherDeductedMax = null, decimal? actualPaidMin = null, decimal? actualPaidMax = null, Guid? paymentMethodId = null, decimal? attendanceDueDaysMin = null, decimal? attendanceDueDaysMax = null, decimal? attendanceDaysMin = null, decimal? attendanceDaysMax = null, decimal? positionAttendanceDueDaysMin = null, decimal? positionAttendanceDueDaysMax = null, decimal? positionAttendanceDaysMin = null, decimal? positionAttendanceDaysMax = null, string? serialNumber = null, DateTime? salaryDateMin = null, DateTime? salaryDateMax = null, string? comment = null, decimal? plannedCostMin = null, decimal? plannedCostMax = null, Guid? staffId = null, Guid? payStructureId = null, string? sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            // Filters are applied to the joined shape, which is what lets staffId and
            // payStructureId be tested against the joined Staff and PayStructure rows.
            query = ApplyFilter(query, filterText, name, displayName, dateMin, dateMax, description, salaryBeforeTaxMin, salaryBeforeTaxMax, individualIncomeTaxMin, individualIncomeTaxMax, otherDeductedMin, otherDeductedMax, actualPaidMin, actualPaidMax, paymentMethodId, attendanceDueDaysMin, attendanceDueDaysMax, attendanceDaysMin, attendanceDaysMax, positionAttendanceDueDaysMin, positionAttendanceDueDaysMax, positionAttendanceDaysMin, positionAttendanceDaysMax, serialNumber, salaryDateMin, salaryDateMax, comment, plannedCostMin, plannedCostMax, staffId, payStructureId);
            // System.Linq.Dynamic.Core parses the sort string at run time against
            // SalaryWithNavigationProperties, so property paths must start from that wrapper. A
            // null, empty or whitespace sort falls back to SalaryConsts.GetDefaultSorting called
            // with true here, whereas GetListAsync, which sorts bare Salary rows, passes false.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? SalaryConsts.GetDefaultSorting(true) : sorting);
            // Ordering comes before PageBy so that skip and take count through a defined order.
            // For example, skipCount 20 with maxResultCount 10 returns the 21st to 30th rows of
            // the sorted result. The token is passed as given, not through GetCancellationToken as
            // in the single-item and count methods.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Builds, but does not run, a query that pairs each salary with its staff and pay
        /// structure. Each join is a left outer join (join into, then DefaultIfEmpty). A salary
        /// whose StaffId or PayStructureId matches nothing therefore still appears, with that side
        /// set to null, instead of dropping out of lists and counts.
        /// </summary>
        protected virtual async Task<IQueryable<SalaryWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            // The salary set comes from the repository's DbSet and the two related sets come from
            // the same DbContext, so EF Core can translate the whole expression into a single
            // database query.
            return from salary in (await GetDbSetAsync())
                join staff in (await GetDbContextAsync()).Set<Zaltavan.School.Staffs.Staff>() on salary.StaffId equals staff.Id into staffs
                from staff in staffs.DefaultIfEmpty()
                join payStructure in (await GetDbContextAsync()).Set<PayStructure>() on salary.PayStructureId equals payStructure.Id into payStructures
                from payStructure in payStructures.DefaultIfEmpty()
                select new SalaryWithNavigationProperties
                {
                    // Staff and PayStructure stay null for unmatched rows, which is why the staff
                    // and pay structure filters test for null before comparing Id.
                    Salary = salary,
                    Staff = staff,
                    PayStructure = payStructure
                };
        }

        /// <summary>
        /// Adds one condition per supplied criterion through WhereIf, which appends the predicate
        /// only when its condition is true; all added predicates combine with AND. Text criteria
        /// are skipped when null, empty or whitespace, and otherwise match by substring through
        /// Contains, translated into a database substring test. Numeric and date bounds are
        /// inclusive: salaryBeforeTaxMin 3000 and salaryBeforeTaxMax 5000 keep values from 3000 to
        /// 5000, both ends included. A minimum above its maximum leaves no rows.
        /// </summary>
        protected virtual IQueryable<SalaryWithNavigationProperties> ApplyFilter(IQueryable<SalaryWithNavigationProperties> query, string? filterText, string? name = null, string? displayName = null, DateTime? dateMin = null, DateTime? dateMax = null, string? description = null, decimal? salaryBeforeTaxMin = null, decimal? salaryBeforeTaxMax = null, decimal? individualIncomeTaxMin = null, decimal? individualIncomeTaxMax = null, decimal? otherDeductedMin = null, decimal? otherDeductedMax = null, decimal? actualPaidMin = null, decimal? actualPaidMax = null, Guid? paymentMethodId = null, decimal? attendanceDueDaysMin = null, decimal? attendanceDueDaysMax = null, decimal? attendanceDaysMin = null, decimal? attendanceDaysMax = null, decimal? positionAttendanceDueDaysMin = null, decimal? positionAttendanceDueDaysMax = null, decimal? positionAttendanceDaysMin = null, decimal? positionAttendanceDaysMax = null, string? serialNumber = null, DateTime? salaryDateMin = null, DateTime? salaryDateMax = null, string? comment = null, decimal? plannedCostMin = null, decimal? plannedCostMax = null, Guid? staffId = null, Guid? payStructureId = null)
        {
            // filterText is a free search: a row passes if any one of the five text columns
            // contains it, and that condition still ANDs with the specific criteria after it. The
            // null-forgiving .Value reads do not happen for absent bounds, because WhereIf then
            // leaves the predicate out of the query. paymentMethodId filters whenever it has a
            // value, including Guid.Empty, whereas staffId and payStructureId treat Guid.Empty
            // like null and apply no filter.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Salary.Name.Contains(filterText!) || e.Salary.DisplayName.Contains(filterText!) || e.Salary.Description.Contains(filterText!) || e.Salary.SerialNumber.Contains(filterText!) || e.Salary.Comment.Contains(filterText!))
                .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Salary.Name.Contains(name))
                .WhereIf(!string.IsNullOrWhiteSpace(displayName), e => e.Salary.DisplayName.Contains(displayName))
                .WhereIf(dateMin.HasValue, e => e.Salary.Date >= dateMin!.Value)
                .WhereIf(dateMax.HasValue, e => e.Salary.Date <= dateMax!.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Salary.Description.Contains(description))
                .WhereIf(salaryBeforeTaxMin.HasValue, e => e.Salary.SalaryBeforeTax >= salaryBeforeTaxMin!.Value)
                .WhereIf(salaryBeforeTaxMax.HasValue, e => e.Salary.SalaryBeforeTax <= salaryBeforeTaxMax!.Value)
                .WhereIf(individualIncomeTaxMin.HasValue, e => e.Salary.IndividualIncomeTax >= individualIncomeTaxMin!.Value)
                .WhereIf(individualIncomeTaxMax.HasValue, e => e.Salary.IndividualIncomeTax <= individualIncomeTaxMax!.Value)
                .WhereIf(otherDeductedMin.HasValue, e => e.Salary.OtherDeducted >= otherDeductedMin!.Value)
                .WhereIf(otherDeductedMax.HasValue, e => e.Salary.OtherDeducted <= otherDeductedMax!.Value)
                .WhereIf(actualPaidMin.HasValue, e => e.Salary.ActualPaid >= actualPaidMin!.Value)
                .WhereIf(actualPaidMax.HasValue, e => e.Salary.ActualPaid <= actualPaidMax!.Value)
                .WhereIf(paymentMethodId.HasValue, e => e.Salary.PaymentMethodId == paymentMethodId)
                .WhereIf(attendanceDueDaysMin.HasValue, e => e.Salary.AttendanceDueDays >= attendanceDueDaysMin!.Value)
                .WhereIf(attendanceDueDaysMax.HasValue, e => e.Salary.AttendanceDueDays <= attendanceDueDaysMax!.Value)
                .WhereIf(attendanceDaysMin.HasValue, e => e.Salary.AttendanceDays >= attendanceDaysMin!.Value)
                .WhereIf(attendanceDaysMax.HasValue, e => e.Salary.AttendanceDays <= attendanceDaysMax!.Value)
                .WhereIf(positionAttendanceDueDaysMin.HasValue, e => e.Salary.PositionAttendanceDueDays >= positionAttendanceDueDaysMin!.Value)
                .WhereIf(positionAttendanceDueDaysMax.HasValue, e => e.Salary.PositionAttendanceDueDays <= positionAttendanceDueDaysMax!.Value)
                .WhereIf(positionAttendanceDaysMin.HasValue, e => e.Salary.PositionAttendanceDays >= positionAttendanceDaysMin!.Value)
                .WhereIf(positionAttendanceDaysMax.HasValue, e => e.Salary.PositionAttendanceDays <= positionAttendanceDaysMax!.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(serialNumber), e => e.Salary.SerialNumber.Contains(serialNumber))
                .WhereIf(salaryDateMin.HasValue, e => e.Salary.SalaryDate >= salaryDateMin!.Value)
                .WhereIf(salaryDateMax.HasValue, e => e.Salary.SalaryDate <= salaryDateMax!.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(comment), e => e.Salary.Comment.Contains(comment))
                .WhereIf(plannedCostMin.HasValue, e => e.Salary.PlannedCost >= plannedCostMin!.Value)
                .WhereIf(plannedCostMax.HasValue, e => e.Salary.PlannedCost <= plannedCostMax!.Value)
                .WhereIf(staffId != null && staffId != Guid.Empty, e => e.Staff != null && e.Staff.Id == staffId)
                .WhereIf(payStructureId != null && payStructureId != Guid.Empty, e => e.PayStructure != null && e.PayStructure.Id == payStructureId);
        }

        /// <summary>
        /// Returns bare Salary entities without the staff and pay structure joins, so it accepts no
        /// staffId or payStructureId. Apart from that, filtering, sorting and paging follow
        /// GetListWithNavigationPropertiesAsync.
        /// </summary>
        public async Task<List<Salary>> GetListAsync(string? filterText = null, string? name = null, string? displayName = null, DateTime? dateMin = null, DateTime? dateMax = null, string? description = null, decimal? salaryBeforeTaxMin = null, decimal? salaryBeforeTaxMax = null, decimal? individualIncomeTaxMin = null, decimal? individualIncomeTaxMax = null, decimal? otherDeductedMin = null, decimal? otherDeductedMax = null, decimal? actualPaidMin = null, decimal? actualPaidMax = null, Guid? paymentMethodId = null, decimal? attendanceDueDaysMin = null, decimal? attendanceDueDaysMax = null, decimal? attendanceDaysMin = null, decimal? attendanceDaysMax = null, decimal? positionAttendanceDueDaysMin = null, decimal? positionAttendanceDueDaysMax = null, decimal? positionAttendanceDaysMin = null, decimal? positionAttendanceDaysMax = null, string? serialNumber = null, DateTime? salaryDateMin = null, DateTime? salaryDateMax = null, string? comment = null, decimal? plannedCostMin = null, decimal? plannedCostMax = null, string? sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
        {
            // GetQueryableAsync yields the plain Salary set, so overload resolution picks the
            // ApplyFilter that takes IQueryable<Salary>.
            var query = ApplyFilter((await GetQueryableAsync()), filterText, name, displayName, dateMin, dateMax, description, salaryBeforeTaxMin, salaryBeforeTaxMax, individualIncomeTaxMin, individualIncomeTaxMax, otherDeductedMin, otherDeductedMax, actualPaidMin, actualPaidMax, paymentMethodId, attendanceDueDaysMin, attendanceDueDaysMax, attendanceDaysMin, attendanceDaysMax, positionAttendanceDueDaysMin, positionAttendanceDueDaysMax, positionAttendanceDaysMin, positionAttendanceDaysMax, serialNumber, salaryDateMin, salaryDateMax, comment, plannedCostMin, plannedCostMax);
            // A custom sort string is resolved here against Salary directly, not through the
            // wrapper used by the joined list, so the same string may not suit both methods.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? SalaryConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Counts over the joined query with the same filters as
        /// GetListWithNavigationPropertiesAsync, so with identical arguments it gives the total
        /// that the list pages through. Sorting and paging are left out because they do not change
        /// the total, and LongCountAsync returns it as a long.
        /// </summary>
        public async Task<long> GetCountAsync(string? filterText = null, string? name = null, string? displayName = null, DateTime? dateMin = null, DateTime? dateMax = null, string? description = null, decimal? salaryBeforeTaxMin = null, decimal? salaryBeforeTaxMax = null, decimal? individualIncomeTaxMin = null, decimal? individualIncomeTaxMax = null, decimal? otherDeductedMin = null, decimal? otherDeductedMax = null, decimal? actualPaidMin = null, decimal? actualPaidMax = null, Guid? paymentMethodId = null, decimal? attendanceDueDaysMin = null, decimal? attendanceDueDaysMax = null, decimal? attendanceDaysMin = null, decimal? attendanceDaysMax = null, decimal? positionAttendanceDueDaysMin = null, decimal? positionAttendanceDueDaysMax = null, decimal? positionAttendanceDaysMin = null, decimal? positionAttendanceDaysMax = null, string? serialNumber = null, DateTime? salaryDateMin = null, DateTime? salaryDateMax = null, string? comment = null, decimal? plannedCostMin = null, decimal? plannedCostMax = null, Guid? staffId = null, Guid? payStructureId = null, CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, name, displayName, dateMin, dateMax, description, salaryBeforeTaxMin, salaryBeforeTaxMax, individualIncomeTaxMin, individualIncomeTaxMax, otherDeductedMin, otherDeductedMax, actualPaidMin, actualPaidMax, paymentMethodId, attendanceDueDaysMin, attendanceDueDaysMax, attendanceDaysMin, attendanceDaysMax, positionAttendanceDueDaysMin, positionAttendanceDueDaysMax, positionAttendanceDaysMin, positionAttendanceDaysMax, serialNumber, salaryDateMin, salaryDateMax, comment, plannedCostMin, plannedCostMax, staffId, payStructureId);
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Mirrors the joined-shape filter condition for condition, reading the same columns
        /// directly from Salary, minus the staff and pay structure conditions. A change to one
        /// overload needs the same change in the other, or GetListAsync and the joined list will
        /// disagree on which salaries match.
        /// </summary>
        protected virtual IQueryable<Salary> ApplyFilter(IQueryable<Salary> query, string? filterText, string? name = null, string? displayName = null, DateTime? dateMin = null, DateTime? dateMax = null, string? description = null, decimal? salaryBeforeTaxMin = null, decimal? salaryBeforeTaxMax = null, decimal? individualIncomeTaxMin = null, decimal? individualIncomeTaxMax = null, decimal? otherDeductedMin = null, decimal? otherDeductedMax = null, decimal? actualPaidMin = null, decimal? actualPaidMax = null, Guid? paymentMethodId = null, decimal? attendanceDueDaysMin = null, decimal? attendanceDueDaysMax = null, decimal? attendanceDaysMin = null, decimal? attendanceDaysMax = null, decimal? positionAttendanceDueDaysMin = null, decimal? positionAttendanceDueDaysMax = null, decimal? positionAttendanceDaysMin = null, decimal? positionAttendanceDaysMax = null, string? serialNumber = null, DateTime? salaryDateMin = null, DateTime? salaryDateMax = null, string? comment = null, decimal? plannedCostMin = null, decimal? plannedCostMax = null)
        {
            // As in the joined version, filterText matches when any of Name, DisplayName,
            // Description, SerialNumber or Comment contains it. A paymentMethodId of Guid.Empty is
            // compared like any other value.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Name.Contains(filterText!) || e.DisplayName.Contains(filterText!) || e.Description.Contains(filterText!) || e.SerialNumber.Contains(filterText!) || e.Comment.Contains(filterText!))
                .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name))
                .WhereIf(!string.IsNullOrWhiteSpace(displayName), e => e.DisplayName.Contains(displayName))
                .WhereIf(dateMin.HasValue, e => e.Date >= dateMin!.Value)
                .WhereIf(dateMax.HasValue, e => e.Date <= dateMax!.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Description.Contains(description))
                .WhereIf(salaryBeforeTaxMin.HasValue, e => e.SalaryBeforeTax >= salaryBeforeTaxMin!.Value)
                .WhereIf(salaryBeforeTaxMax.HasValue, e => e.SalaryBeforeTax <= salaryBeforeTaxMax!.Value)
                .WhereIf(individualIncomeTaxMin.HasValue, e => e.IndividualIncomeTax >= individualIncomeTaxMin!.Value)
                .WhereIf(individualIncomeTaxMax.HasValue, e => e.IndividualIncomeTax <= individualIncomeTaxMax!.Value)
                .WhereIf(otherDeductedMin.HasValue, e => e.OtherDeducted >= otherDeductedMin!.Value)
                .WhereIf(otherDeductedMax.HasValue, e => e.OtherDeducted <= otherDeductedMax!.Value)
                .WhereIf(actualPaidMin.HasValue, e => e.ActualPaid >= actualPaidMin!.Value)
                .WhereIf(actualPaidMax.HasValue, e => e.ActualPaid <= actualPaidMax!.Value)
                .WhereIf(paymentMethodId.HasValue, e => e.PaymentMethodId == paymentMethodId)
                .WhereIf(attendanceDueDaysMin.HasValue, e => e.AttendanceDueDays >= attendanceDueDaysMin!.Value)
                .WhereIf(attendanceDueDaysMax.HasValue, e => e.AttendanceDueDays <= attendanceDueDaysMax!.Value)
                .WhereIf(attendanceDaysMin.HasValue, e => e.AttendanceDays >= attendanceDaysMin!.Value)
                .WhereIf(attendanceDaysMax.HasValue, e => e.AttendanceDays <= attendanceDaysMax!.Value)
                .WhereIf(positionAttendanceDueDaysMin.HasValue, e => e.PositionAttendanceDueDays >= positionAttendanceDueDaysMin!.Value)
                .WhereIf(positionAttendanceDueDaysMax.HasValue, e => e.PositionAttendanceDueDays <= positionAttendanceDueDaysMax!.Value)
                .WhereIf(positionAttendanceDaysMin.HasValue, e => e.PositionAttendanceDays >= positionAttendanceDaysMin!.Value)
                .WhereIf(positionAttendanceDaysMax.HasValue, e => e.PositionAttendanceDays <= positionAttendanceDaysMax!.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(serialNumber), e => e.SerialNumber.Contains(serialNumber))
                .WhereIf(salaryDateMin.HasValue, e => e.SalaryDate >= salaryDateMin!.Value)
                .WhereIf(salaryDateMax.HasValue, e => e.SalaryDate <= salaryDateMax!.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(comment), e => e.Comment.Contains(comment))
                .WhereIf(plannedCostMin.HasValue, e => e.PlannedCost >= plannedCostMin!.Value)
                .WhereIf(plannedCostMax.HasValue, e => e.PlannedCost <= plannedCostMax!.Value);
        }
    }
}
