/*
 * Provides an EF Core repository for Staff rows that filters, sorts, pages, counts and
 * bulk-deletes them, optionally paired with their Job and AppUser. The methods that take appUserId
 * or jobId start from GetQueryForNavigationPropertiesAsync, which left-joins Job and AppUser, and
 * then narrow it with the joined-shape ApplyFilter overload. GetListAsync instead filters the bare
 * Staff set with the Staff-only overload. Both overloads add a predicate only for arguments that
 * are supplied, so a call with every filter left null matches every staff row. When no sorting
 * string is given, the list methods fall back to StaffConsts.GetDefaultSorting.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zaltavan.School.Common;
using Zaltavan.School.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using System.Linq.Dynamic.Core;
using Volo.Abp.Domain.Repositories;

namespace Zaltavan.School.Staffs;

/// <summary>
/// Abstract base whose public and protected members are all virtual, so a concrete repository can
/// replace any single step while keeping the others.
/// </summary>
public abstract class EfCoreStaffRepositoryBase : EfCoreRepository<SchoolDbContext, Staff, Guid>
{
    /// <summary>
    /// Passes the provider to the base repository, which GetDbContextAsync, GetDbSetAsync and
    /// GetQueryableAsync use to reach SchoolDbContext.
    /// </summary>
    public EfCoreStaffRepositoryBase(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {

    }

    /// <summary>
    /// Deletes every staff row matching the same filters as GetListWithNavigationPropertiesAsync;
    /// called with no arguments it targets all staff rows.
    /// </summary>
    public virtual async Task DeleteAllAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        string? serialNumber = null,
        Gender? gender = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        DateTime? onboardDateMin = null,
        DateTime? onboardDateMax = null,
        DateTime? departureDateMin = null,
        DateTime? departureDateMax = null,
        bool? isQuit = null,
        Guid? appUserId = null,
        Guid? jobId = null,
        CancellationToken cancellationToken = default)
    {
        // Starts from the joined query rather than the plain set so that the appUserId and jobId
        // filters, which test the joined rows, can be applied.
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, name, surname, fullName, serialNumber, gender, phoneNumber, iDNumber, onboardDateMin, onboardDateMax, departureDateMin, departureDateMax, isQuit, appUserId, jobId);
        // Only the Id column is projected; the query is not run here but when DeleteManyAsync
        // enumerates the id sequence.
        var ids = query.Select(x => x.Staff.Id);
        // GetCancellationToken substitutes the repository's ambient token when the caller passes
        // the default token.
        await DeleteManyAsync(ids, cancellationToken: GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Loads one staff row by id together with its Job, resolved through a subquery on JobId;
    /// AppUser is not filled in here. When no row has that id, FirstOrDefault yields null.
    /// </summary>
    public virtual async Task<StaffWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default)
    {
        var dbContext = await GetDbContextAsync();
        return (await GetDbSetAsync()).Where(b => b.Id == id)
            .Select(staff => new StaffWithNavigationProperties
            {
                Staff = staff,
                Job = dbContext.Set<Job>().FirstOrDefault(c => c.Id == staff.JobId)
            }).FirstOrDefault()!;
    }

    /// <summary>
    /// Returns one filtered, sorted page of staff with Job and AppUser attached. The sorting string
    /// is parsed at run time by System.Linq.Dynamic.Core, so it must name members of
    /// StaffWithNavigationProperties.
    /// </summary>
    public virtual async Task<List<StaffWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        string? serialNumber = null,
        Gender? gender = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        DateTime? onboardDateMin = null,
        DateTime? onboardDateMax = null,
        DateTime? departureDateMin = null,
        DateTime? departureDateMax = null,
        bool? isQuit = null,
        Guid? appUserId = null,
        Guid? jobId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, name, surname, fullName, serialNumber, gender, phoneNumber, iDNumber, onboardDateMin, onboardDateMax, departureDateMin, departureDateMax, isQuit, appUserId, jobId);
        // GetDefaultSorting(true) is the variant used for the joined shape, while GetListAsync
        // asks for the false variant on plain Staff.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StaffConsts.GetDefaultSorting(true) : sorting);
        // PageBy skips then takes; with skipCount 20 and maxResultCount 10 it returns rows 21 to
        // 30 of the sorted result, and the int.MaxValue default returns everything after the
        // skipped rows.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Builds left outer joins with join-into plus DefaultIfEmpty, so a staff row whose JobId or
    /// AppUserId finds no match still appears, with Job or AppUser null. Because each join is on
    /// Id, a staff row yields one result row per matching Job and AppUser pair.
    /// </summary>
    protected virtual async Task<IQueryable<StaffWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        return from staff in (await GetDbSetAsync())
               join job in (await GetDbContextAsync()).Set<Job>() on staff.JobId equals job.Id into jobs
               from job in jobs.DefaultIfEmpty()
               join appUser in (await GetDbContextAsync()).AppUsers on staff.AppUserId equals appUser.Id into appUsers
               from appUser in appUsers.DefaultIfEmpty()
               select new StaffWithNavigationProperties
               {
                   Staff = staff,
                   Job = job,
                   AppUser = appUser,
               };
    }

    /// <summary>
    /// Filters the joined shape. Text arguments use Contains, which EF Core turns into a substring
    /// match whose case handling follows the database collation. filterText keeps a row when any
    /// one of six columns contains it. Date bounds are inclusive at both ends, so a Max value at
    /// midnight excludes rows later on that same day.
    /// </summary>
    protected virtual IQueryable<StaffWithNavigationProperties> ApplyFilter(
        IQueryable<StaffWithNavigationProperties> query,
        string? filterText,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        string? serialNumber = null,
        Gender? gender = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        DateTime? onboardDateMin = null,
        DateTime? onboardDateMax = null,
        DateTime? departureDateMin = null,
        DateTime? departureDateMax = null,
        bool? isQuit = null,
        Guid? appUserId = null,
        Guid? jobId = null)
    {
        // A Guid.Empty appUserId or jobId is treated like null and skipped; a real id also
        // requires the joined row to exist, so staff with no linked user or job are dropped.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Staff.Name.Contains(filterText) || e.Staff.Surname.Contains(filterText) || e.Staff.FullName.Contains(filterText) || e.Staff.SerialNumber.Contains(filterText) || e.Staff.PhoneNumber.Contains(filterText) || e.Staff.IDNumber.Contains(filterText))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Staff.Name.Contains(name))
            .WhereIf(!string.IsNullOrWhiteSpace(surname), e => e.Staff.Surname.Contains(surname))
            .WhereIf(!string.IsNullOrWhiteSpace(fullName), e => e.Staff.FullName.Contains(fullName))
            .WhereIf(!string.IsNullOrWhiteSpace(serialNumber), e => e.Staff.SerialNumber.Contains(serialNumber))
            .WhereIf(gender.HasValue, e => e.Staff.Gender == gender)
            .WhereIf(!string.IsNullOrWhiteSpace(phoneNumber), e => e.Staff.PhoneNumber.Contains(phoneNumber))
            .WhereIf(!string.IsNullOrWhiteSpace(iDNumber), e => e.Staff.IDNumber.Contains(iDNumber))
            .WhereIf(onboardDateMin.HasValue, e => e.Staff.OnboardDate >= onboardDateMin!.Value)
            .WhereIf(onboardDateMax.HasValue, e => e.Staff.OnboardDate <= onboardDateMax!.Value)
            .WhereIf(departureDateMin.HasValue, e => e.Staff.DepartureDate >= departureDateMin!.Value)
            .WhereIf(departureDateMax.HasValue, e => e.Staff.DepartureDate <= departureDateMax!.Value)
            .WhereIf(isQuit.HasValue, e => e.Staff.IsQuit == isQuit)
            .WhereIf(appUserId.HasValue && appUserId != Guid.Empty, e => e.AppUser != null && e.AppUser.Id == appUserId)
            .WhereIf(jobId.HasValue && jobId != Guid.Empty, e => e.Job != null && e.Job.Id == jobId);
    }

    /// <summary>
    /// Lists staff entities without related data; it has no appUserId or jobId parameters because
    /// the plain set carries no joined rows to test.
    /// </summary>
    public virtual async Task<List<Staff>> GetListAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        string? serialNumber = null,
        Gender? gender = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        DateTime? onboardDateMin = null,
        DateTime? onboardDateMax = null,
        DateTime? departureDateMin = null,
        DateTime? departureDateMax = null,
        bool? isQuit = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // GetQueryableAsync is the base repository's query over the Staff set.
        var query = await GetQueryableAsync();
        query = ApplyFilter(query, filterText, name, surname, fullName, serialNumber, gender, phoneNumber, iDNumber, onboardDateMin, onboardDateMax, departureDateMin, departureDateMax, isQuit);
        // The same fallback rule as the joined list, using the default sorting meant for plain
        // Staff members.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StaffConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Counts over the joined query with the same filters as GetListWithNavigationPropertiesAsync,
    /// so a pager can pair this total with those pages.
    /// </summary>
    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        string? serialNumber = null,
        Gender? gender = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        DateTime? onboardDateMin = null,
        DateTime? onboardDateMax = null,
        DateTime? departureDateMin = null,
        DateTime? departureDateMax = null,
        bool? isQuit = null,
        Guid? appUserId = null,
        Guid? jobId = null,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, name, surname, fullName, serialNumber, gender, phoneNumber, iDNumber, onboardDateMin, onboardDateMax, departureDateMin, departureDateMax, isQuit, appUserId, jobId);
        // LongCountAsync returns a 64-bit count, matching the long return type.
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Mirrors the joined-shape overload predicate for predicate, minus the two id filters. The
    /// null-forgiving operators only quiet compiler warnings; each WhereIf guard already keeps null
    /// or blank arguments out of Contains.
    /// </summary>
    protected virtual IQueryable<Staff> ApplyFilter(
        IQueryable<Staff> query,
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? fullName = null,
        string? serialNumber = null,
        Gender? gender = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        DateTime? onboardDateMin = null,
        DateTime? onboardDateMax = null,
        DateTime? departureDateMin = null,
        DateTime? departureDateMax = null,
        bool? isQuit = null)
    {
        // Each WhereIf adds its predicate only when its condition holds, so skipped arguments
        // leave the query unchanged and the applied ones combine as AND.
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e!.Name.Contains(filterText!) || e.Surname.Contains(filterText!) || e.FullName.Contains(filterText!) || e.SerialNumber.Contains(filterText!) || e.PhoneNumber.Contains(filterText!) || e.IDNumber.Contains(filterText!))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e!.Name.Contains(name!))
            .WhereIf(!string.IsNullOrWhiteSpace(surname), e => e!.Surname.Contains(surname!))
            .WhereIf(!string.IsNullOrWhiteSpace(fullName), e => e!.FullName.Contains(fullName!))
            .WhereIf(!string.IsNullOrWhiteSpace(serialNumber), e => e!.SerialNumber.Contains(serialNumber!))
            .WhereIf(gender.HasValue, e => e!.Gender == gender)
            .WhereIf(!string.IsNullOrWhiteSpace(phoneNumber), e => e!.PhoneNumber.Contains(phoneNumber!))
            .WhereIf(!string.IsNullOrWhiteSpace(iDNumber), e => e!.IDNumber.Contains(iDNumber!))
            .WhereIf(onboardDateMin.HasValue, e => e!.OnboardDate >= onboardDateMin!.Value)
            .WhereIf(onboardDateMax.HasValue, e => e!.OnboardDate <= onboardDateMax!.Value)
            .WhereIf(departureDateMin.HasValue, e => e!.DepartureDate >= departureDateMin!.Value)
            .WhereIf(departureDateMax.HasValue, e => e!.DepartureDate <= departureDateMax!.Value)
            .WhereIf(isQuit.HasValue, e => e!.IsQuit == isQuit);
    }
}
