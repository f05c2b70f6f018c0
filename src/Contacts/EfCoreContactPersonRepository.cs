/*
 * Reads contact-person records through EF Core, either alone or paired with the student they
 * reference. GetQueryForNavigationPropertiesAsync builds a deferred left-join query. One of two
 * ApplyFilter overloads narrows it, and the list methods then sort, page and run it. GetCountAsync
 * applies the same joined filter so its total lines up with GetListWithNavigationPropertiesAsync.
 * GetListAsync filters the bare entity set and has no student filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;
using Zaltavan.School.Students;
using System.Linq.Expressions;

namespace Zaltavan.School.Contacts
{
    /// <summary>
    /// Repository over SchoolDbContext. The EfCoreRepository base supplies the DbSet and DbContext
    /// access these queries build on.
    /// </summary>
    public class EfCoreContactPersonRepository
        : EfCoreRepository<SchoolDbContext, ContactPerson, Guid>,
            IContactPersonRepository
    {
        public EfCoreContactPersonRepository(IDbContextProvider<SchoolDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Builds the joined query, filters it by contact id and runs it. FirstOrDefaultAsync
        /// returns null when no contact has that id. A contact with no matching student still comes
        /// back, with Student null.
        /// </summary>
        public async Task<ContactPersonWithNavigationProperties> GetWithNavigationPropertiesAsync(
            Guid id,
            CancellationToken cancellationToken = default)
        {
            return await (await GetQueryForNavigationPropertiesAsync())
                .FirstOrDefaultAsync(e => e.ContactPerson.Id == id, GetCancellationToken(cancellationToken));
        }

        public async Task<List<ContactPersonWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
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
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, name, surname, fullName, contactPersonType, phoneNumber, description, isPrimary, displayOrderMin, displayOrderMax, studentId);
            // Sorting is a Dynamic LINQ string. A null or whitespace value falls back to
            // ContactPersonConsts.GetDefaultSorting, called with true here and with false in
            // GetListAsync, which sorts plain entities.
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ContactPersonConsts.GetDefaultSorting(true) : sorting);
            // PageBy skips and then takes. For example, skipCount 20 with maxResultCount 10 yields
            // the 21st to 30th sorted rows. The defaults of 0 and int.MaxValue return every
            // matching row.
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        protected virtual async Task<IQueryable<ContactPersonWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
        {
            // Nothing runs here; the returned IQueryable is composed further by the callers. The
            // into/DefaultIfEmpty pair makes this a left join, so contacts without a matching
            // student are kept with Student set to null.
            return (from contactPerson in (await GetDbSetAsync())
                   join student in (await GetDbContextAsync()).Students on contactPerson.StudentId equals student.Id into students
                        from student in students.DefaultIfEmpty()
                   select new ContactPersonWithNavigationProperties
                       {
                           ContactPerson = contactPerson,
                           Student = student
                       }); 
        }

        /// <summary>
        /// Narrows joined rows. Each WhereIf adds its condition only when its argument is supplied.
        /// Strings count as absent when null, empty or whitespace, and nullable values count as
        /// absent when they have no value. With every argument absent, the query comes back
        /// unchanged.
        /// </summary>
        protected virtual IQueryable<ContactPersonWithNavigationProperties> ApplyFilter(
            IQueryable<ContactPersonWithNavigationProperties> query,
            string? filterText,
            string? name = null,
            string? surname = null,
            string? fullName = null,
            ContactPersonType? contactPersonType = null,
            string? phoneNumber = null,
            string? description = null,
            bool? isPrimary = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null,
            Guid? studentId = null)
        {
            // All added conditions are ANDed together, while filterText matches if any of the five
            // text fields contains it. For example, filterText "an" with isPrimary true keeps
            // primary contacts whose name, surname, full name, phone or description contains "an".
            // The display-order bounds are inclusive. A studentId of Guid.Empty is treated like no
            // student filter, and the null check on Student drops rows the left join left
            // unmatched.
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.ContactPerson.Name.Contains(filterText!) || e.ContactPerson.Surname.Contains(filterText!) || e.ContactPerson.FullName.Contains(filterText!) || e.ContactPerson.PhoneNumber.Contains(filterText!) || e.ContactPerson.Description.Contains(filterText!))
                .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.ContactPerson.Name.Contains(name))
                .WhereIf(!string.IsNullOrWhiteSpace(surname), e => e.ContactPerson.Surname.Contains(surname))
                .WhereIf(!string.IsNullOrWhiteSpace(fullName), e => e.ContactPerson.FullName.Contains(fullName))
                .WhereIf(contactPersonType.HasValue, e => e.ContactPerson.ContactPersonType == contactPersonType)
                .WhereIf(!string.IsNullOrWhiteSpace(phoneNumber), e => e.ContactPerson.PhoneNumber.Contains(phoneNumber))
                .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.ContactPerson.Description.Contains(description))
                .WhereIf(isPrimary.HasValue, e => e.ContactPerson.IsPrimary == isPrimary)
                .WhereIf(displayOrderMin.HasValue, e => e.ContactPerson.DisplayOrder >= displayOrderMin!.Value)
                .WhereIf(displayOrderMax.HasValue, e => e.ContactPerson.DisplayOrder <= displayOrderMax!.Value)
                .WhereIf(studentId.HasValue && studentId != System.Guid.Empty, e => e.Student != null && e.Student.Id == studentId);
        }

        /// <summary>
        /// Works on the bare ContactPerson set, so it takes no studentId and returns entities
        /// without their student.
        /// </summary>
        public async Task<List<ContactPerson>> GetListAsync(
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
            CancellationToken cancellationToken = default)
        {
            // GetQueryableAsync supplies the plain entity query, so the ContactPerson overload of
            // ApplyFilter is the one chosen.
            var query = ApplyFilter(await GetQueryableAsync(), filterText, name, surname, fullName, contactPersonType, phoneNumber, description, isPrimary, displayOrderMin, displayOrderMax);
            query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? ContactPersonConsts.GetDefaultSorting(false) : sorting);
            return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Counts over the same joined query and filter as GetListWithNavigationPropertiesAsync,
        /// without sorting or paging. That makes it fit for that method's total, including the
        /// studentId filter. The result is a long from LongCountAsync.
        /// </summary>
        public async Task<long> GetCountAsync(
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
            CancellationToken cancellationToken = default)
        {
            var query = await GetQueryForNavigationPropertiesAsync();
            query = ApplyFilter(query, filterText, name, surname, fullName, contactPersonType, phoneNumber, description, isPrimary, displayOrderMin, displayOrderMax, studentId);
            return await query.LongCountAsync(GetCancellationToken(cancellationToken));
        }

        /// <summary>
        /// Entity-level counterpart of the joined ApplyFilter, with the same absent-argument rules,
        /// the same OR across text fields and the same inclusive bounds. It has no student
        /// condition, because plain entities carry no joined Student.
        /// </summary>
        protected virtual IQueryable<ContactPerson> ApplyFilter(
            IQueryable<ContactPerson> query,
            string? filterText,
            string? name = null,
            string? surname = null,
            string? fullName = null,
            ContactPersonType? contactPersonType = null,
            string? phoneNumber = null,
            string? description = null,
            bool? isPrimary = null,
            int? displayOrderMin = null,
            int? displayOrderMax = null)
        {
            return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Name.Contains(filterText!) || e.Surname.Contains(filterText!) || e.FullName.Contains(filterText!) || e.PhoneNumber.Contains(filterText!) || e.Description.Contains(filterText!))
                .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name))
                .WhereIf(!string.IsNullOrWhiteSpace(surname), e => e.Surname.Contains(surname))
                .WhereIf(!string.IsNullOrWhiteSpace(fullName), e => e.FullName.Contains(fullName))
                .WhereIf(contactPersonType.HasValue, e => e.ContactPersonType == contactPersonType)
                .WhereIf(!string.IsNullOrWhiteSpace(phoneNumber), e => e.PhoneNumber.Contains(phoneNumber))
                .WhereIf(!string.IsNullOrWhiteSpace(description), e => e.Description.Contains(description))
                .WhereIf(isPrimary.HasValue, e => e.IsPrimary == isPrimary)
                .WhereIf(displayOrderMin.HasValue, e => e.DisplayOrder >= displayOrderMin!.Value)
                .WhereIf(displayOrderMax.HasValue, e => e.DisplayOrder <= displayOrderMax!.Value);
        }
    }
}
