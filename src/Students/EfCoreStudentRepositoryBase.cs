/*
 * Builds Entity Framework Core queries over students, either on their own or left-joined to seven
 * related lookup entities, and turns optional search arguments into filters.
 * GetListWithNavigationPropertiesAsync and GetCountAsync start from the same joined query and pass
 * the same arguments to the joined ApplyFilter overload, so a count reports every row the list
 * would page through. GetListAsync starts from the plain Student set and uses the smaller Student
 * overload, which has no filters for appUserId, the lookup ids or studentIds. Each filter is
 * applied only when its argument is present, and all applied filters must hold together. Sorting
 * is a runtime string parsed by System.Linq.Dynamic.Core, with StudentConsts.GetDefaultSorting
 * used when none is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Zaltavan.School.Common;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Students;

/// <summary>
/// Abstract repository for Student entities keyed by Guid in SchoolDbContext. Every method here is
/// virtual, so a derived repository can replace a single step, such as the join query or one
/// ApplyFilter overload, and the public methods that call it pick up the change.
/// </summary>
public abstract class EfCoreStudentRepositoryBase : EfCoreRepository<SchoolDbContext, Student, Guid>
{
    /// <summary>
    /// The provider goes to the base repository; GetDbContextAsync, GetDbSetAsync and
    /// GetQueryableAsync below all obtain the context through it.
    /// </summary>
    public EfCoreStudentRepositoryBase(IDbContextProvider<SchoolDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    /// <summary>
    /// Loads one student with its related lookups, or returns null when no student has this id.
    /// Each lookup is a FirstOrDefault inside the projection, so a foreign key that matches no row
    /// sets only that property to null while Student is still filled in.
    /// </summary>
    public virtual async Task<StudentWithNavigationProperties> GetWithNavigationPropertiesAsync(Guid id, CancellationToken cancellationToken = default)
    {
        // The context is captured so the projection below can reach the lookup tables; EF Core
        // translates those lookups as part of the same query instead of loading the tables.
        var dbContext = await GetDbContextAsync();
        // Filtering before projecting limits the lookups to the one matching student. For example,
        // a student whose ClassId names no existing class comes back with Class null and the other
        // six lookups filled in as usual.
        return (await GetDbSetAsync())
            .Where(s => s.Id == id)
            .Select(student => new StudentWithNavigationProperties
            {
                Student = student,
                Term = dbContext.Terms.FirstOrDefault(t => t.Id == student.TermId),
                Grade = dbContext.Grades.FirstOrDefault(g => g.Id == student.GradeId),
                Class = dbContext.Classes.FirstOrDefault(c => c.Id == student.ClassId),
                ContactWay = dbContext.ContactWays.FirstOrDefault(c => c.Id == student.ContactWayId),
                SchoolUnit = dbContext.SchoolUnits.FirstOrDefault(s => s.Id == student.SchoolUnitId),
                Age = dbContext.Ages.FirstOrDefault(a => a.Id == student.AgeId),
                SchoolGrade = dbContext.SchoolGrades.FirstOrDefault(s => s.Id == student.SchoolGradeId),
            })
            .FirstOrDefault();
    }

    /// <summary>
    /// Returns one page of students with their lookups. A null or whitespace string, a null value,
    /// a Guid.Empty id for appUserId or the seven lookups, and a null or empty studentIds list each
    /// leave that filter off. With the defaults of skipCount 0 and maxResultCount int.MaxValue,
    /// every matching row is returned.
    /// </summary>
    public virtual async Task<List<StudentWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? serialNumber = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        Gender? gender = null,
        DateTime? checkInDateMin = null,
        DateTime? checkInDateMax = null,
        DateTime? checkOutDateMin = null,
        DateTime? checkOutDateMax = null,
        StudentStatus? state = null,
        string? nationality = null,
        bool? isActive = null,
        string? registeredResidence = null,
        string? remark = null,
        DateTime? birthdayMin = null,
        DateTime? birthdayMax = null,
        Guid? bunkId = null,
        Guid? dormitoryRoomId = null,
        string? professionalCourseAppraisal = null,
        string? literacyCourseAppraisal = null,
        string? fullName = null,
        int? pointsBalanceMin = null,
        int? pointsBalanceMax = null,
        string? attendingSchool = null,
        StudentProcessStatus? processState = null,
        Guid? appUserId = null,
        Guid? termId = null,
        Guid? gradeId = null,
        Guid? classId = null,
        Guid? contactWayId = null,
        Guid? schoolUnitId = null,
        Guid? ageId = null,
        Guid? schoolGradeId = null,
        List<Guid> studentIds = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // The query is only composed here and runs in the ToListAsync call below.
        var query = await GetQueryForNavigationPropertiesAsync();
        // Arguments are passed by position, so their order must match the ApplyFilter parameter
        // list exactly; swapping two string arguments would still compile but would filter the
        // wrong column.
        query=ApplyFilter(query, filterText, name, surname, serialNumber, phoneNumber, iDNumber, gender, checkInDateMin, checkInDateMax, checkOutDateMin, checkOutDateMax, state, nationality, isActive, registeredResidence, remark, birthdayMin, birthdayMax, bunkId, dormitoryRoomId, professionalCourseAppraisal, literacyCourseAppraisal, fullName, pointsBalanceMin, pointsBalanceMax, attendingSchool, processState, appUserId, termId, gradeId, classId, contactWayId, schoolUnitId, ageId, schoolGradeId, studentIds);
        // The sorting string is parsed at runtime against StudentWithNavigationProperties, so
        // member paths start from its properties, such as Student or Term. The true argument asks
        // for the default that fits this joined shape, while GetListAsync passes false for plain
        // students. Sorting before paging keeps each page a fixed slice of one order.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StudentConsts.GetDefaultSorting(true) : sorting);        
        // PageBy skips and then takes rows. For example, skipCount 20 with maxResultCount 10
        // returns the 21st to 30th rows of the sorted result.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Returns an unexecuted query that pairs each student with its seven lookups. Each join ...
    /// into followed by DefaultIfEmpty is a left outer join, so a student with a missing or
    /// unmatched foreign key still appears once, with null in that lookup.
    /// </summary>
    protected virtual async Task<IQueryable<StudentWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        // The outer source is the Student set, so the row count equals the student count, assuming
        // each lookup Id matches at most one row; the filters and the count rely on this.
        return from student in (await GetDbSetAsync())
               join term in (await GetDbContextAsync()).Terms on student.TermId equals term.Id into terms
               from term in terms.DefaultIfEmpty()
               join grade in (await GetDbContextAsync()).Grades on student.GradeId equals grade.Id into grades
               from grade in grades.DefaultIfEmpty()
               join @class in (await GetDbContextAsync()).Classes on student.ClassId equals @class.Id into classes
               from @class in classes.DefaultIfEmpty()
               join contactWay in (await GetDbContextAsync()).ContactWays on student.ContactWayId equals contactWay.Id into contactWays
               from contactWay in contactWays.DefaultIfEmpty()
               join schoolUnit in (await GetDbContextAsync()).SchoolUnits on student.SchoolUnitId equals schoolUnit.Id into schoolUnits
               from schoolUnit in schoolUnits.DefaultIfEmpty()
               join age in (await GetDbContextAsync()).Ages on student.AgeId equals age.Id into ages
               from age in ages.DefaultIfEmpty()
               join schoolGrade in (await GetDbContextAsync()).SchoolGrades on student.SchoolGradeId equals schoolGrade.Id into schoolGrades
               from schoolGrade in schoolGrades.DefaultIfEmpty()
               select new StudentWithNavigationProperties
               {
                   // Student is never null here because every row starts from a student; only the
                   // lookup properties can be null.
                   Student = student,
                   Term = term,
                   Grade = grade,
                   Class = @class,
                   ContactWay = contactWay,
                   SchoolUnit = schoolUnit,
                   Age = age,
                   SchoolGrade = schoolGrade,
               };
    }

    /// <summary>
    /// Filters the joined query. Each WhereIf adds its condition only when the first argument is
    /// true, and the added conditions are combined with AND. String filters use Contains, which EF
    /// Core turns into a substring match whose case rules come from the database collation. Min and
    /// max pairs are inclusive at both ends, and a min greater than its max yields no rows.
    /// </summary>
    protected virtual IQueryable<StudentWithNavigationProperties> ApplyFilter(
        IQueryable<StudentWithNavigationProperties> query,
        string? filterText,
            string? name = null,
            string? surname = null,
            string? serialNumber = null,
            string? phoneNumber = null,
            string? iDNumber = null,
            Gender? gender = null,
            DateTime? checkInDateMin = null,
            DateTime? checkInDateMax = null,
            DateTime? checkOutDateMin = null,
            DateTime? checkOutDateMax = null,
            StudentStatus? state = null,
            string? nationality = null,
            bool? isActive = null,
            string? registeredResidence = null,
            string? remark = null,
            DateTime? birthdayMin = null,
            DateTime? birthdayMax = null,
            Guid? bunkId = null,
            Guid? dormitoryRoomId = null,
            string? professionalCourseAppraisal = null,
            string? literacyCourseAppraisal = null,
            string? fullName = null,
            int? pointsBalanceMin = null,
            int? pointsBalanceMax = null,
            string? attendingSchool = null,
            StudentProcessStatus? processState = null,
            Guid? appUserId = null,
            Guid? termId = null,
            Guid? gradeId = null,
            Guid? classId = null,
            Guid? contactWayId = null,
            Guid? schoolUnitId = null,
            Guid? ageId = null,
            Guid? schoolGradeId = null,
            List<Guid> studentIds = null)
    {
        // filterText matches a row when any of twelve text columns contains it, and that result is
        // ANDed with the field filters. For example, filterText "Li" with gender set keeps only
        // students of that gender with "Li" in at least one of those columns. The lookup-id
        // filters compare the joined entity's Id rather than the student's foreign key and require
        // the entity to be non-null, so a student whose TermId names no existing term is dropped
        // by a termId filter. Guid.Empty disables those id filters, but bunkId and dormitoryRoomId
        // only check HasValue, so Guid.Empty there matches students whose value equals Guid.Empty.
        // A non-empty studentIds list limits the result to those ids.
        return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Student.Name.Contains(filterText) || e.Student.Surname.Contains(filterText) || e.Student.SerialNumber.Contains(filterText) || e.Student.PhoneNumber.Contains(filterText) || e.Student.IDNumber.Contains(filterText) || e.Student.Nationality.Contains(filterText) || e.Student.RegisteredResidence.Contains(filterText) || e.Student.Remark.Contains(filterText) || e.Student.ProfessionalCourseAppraisal.Contains(filterText) || e.Student.LiteracyCourseAppraisal.Contains(filterText) || e.Student.FullName.Contains(filterText) || e.Student.AttendingSchool.Contains(filterText))
                .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Student.Name.Contains(name))
                .WhereIf(!string.IsNullOrWhiteSpace(surname), e => e.Student.Surname.Contains(surname))
                .WhereIf(!string.IsNullOrWhiteSpace(serialNumber), e => e.Student.SerialNumber.Contains(serialNumber))
                .WhereIf(!string.IsNullOrWhiteSpace(phoneNumber), e => e.Student.PhoneNumber.Contains(phoneNumber))
                .WhereIf(!string.IsNullOrWhiteSpace(iDNumber), e => e.Student.IDNumber.Contains(iDNumber))
                .WhereIf(gender.HasValue, e => e.Student.Gender == gender)
                .WhereIf(checkInDateMin.HasValue, e => e.Student.CheckInDate >= checkInDateMin.Value)
                .WhereIf(checkInDateMax.HasValue, e => e.Student.CheckInDate <= checkInDateMax.Value)
                .WhereIf(checkOutDateMin.HasValue, e => e.Student.CheckOutDate >= checkOutDateMin.Value)
                .WhereIf(checkOutDateMax.HasValue, e => e.Student.CheckOutDate <= checkOutDateMax.Value)
                .WhereIf(state.HasValue, e => e.Student.State == state)
                .WhereIf(!string.IsNullOrWhiteSpace(nationality), e => e.Student.Nationality.Contains(nationality))
                .WhereIf(isActive.HasValue, e => e.Student.IsActive == isActive)
                .WhereIf(!string.IsNullOrWhiteSpace(registeredResidence), e => e.Student.RegisteredResidence.Contains(registeredResidence))
                .WhereIf(!string.IsNullOrWhiteSpace(remark), e => e.Student.Remark.Contains(remark))
                .WhereIf(birthdayMin.HasValue, e => e.Student.Birthday >= birthdayMin.Value)
                .WhereIf(birthdayMax.HasValue, e => e.Student.Birthday <= birthdayMax.Value)
                .WhereIf(bunkId.HasValue, e => e.Student.BunkId == bunkId)
                .WhereIf(dormitoryRoomId.HasValue, e => e.Student.DormitoryRoomId == dormitoryRoomId)
                .WhereIf(!string.IsNullOrWhiteSpace(professionalCourseAppraisal), e => e.Student.ProfessionalCourseAppraisal.Contains(professionalCourseAppraisal))
                .WhereIf(!string.IsNullOrWhiteSpace(literacyCourseAppraisal), e => e.Student.LiteracyCourseAppraisal.Contains(literacyCourseAppraisal))
                .WhereIf(!string.IsNullOrWhiteSpace(fullName), e => e.Student.FullName.Contains(fullName))
                .WhereIf(pointsBalanceMin.HasValue, e => e.Student.PointsBalance >= pointsBalanceMin.Value)
                .WhereIf(pointsBalanceMax.HasValue, e => e.Student.PointsBalance <= pointsBalanceMax.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(attendingSchool), e => e.Student.AttendingSchool.Contains(attendingSchool))
                .WhereIf(processState.HasValue, e => e.Student.ProcessState == processState)
                .WhereIf(appUserId != null && appUserId != Guid.Empty, e => e.Student.AppUserId == appUserId)
                .WhereIf(termId != null && termId != Guid.Empty, e => e.Term != null && e.Term.Id == termId)
                .WhereIf(gradeId != null && gradeId != Guid.Empty, e => e.Grade != null && e.Grade.Id == gradeId)
                .WhereIf(classId != null && classId != Guid.Empty, e => e.Class != null && e.Class.Id == classId)
                .WhereIf(contactWayId != null && contactWayId != Guid.Empty, e => e.ContactWay != null && e.ContactWay.Id == contactWayId)
                .WhereIf(schoolUnitId != null && schoolUnitId != Guid.Empty, e => e.SchoolUnit != null && e.SchoolUnit.Id == schoolUnitId)
                .WhereIf(ageId != null && ageId != Guid.Empty, e => e.Age != null && e.Age.Id == ageId)
                .WhereIf(schoolGradeId != null && schoolGradeId != Guid.Empty, e => e.SchoolGrade != null && e.SchoolGrade.Id == schoolGradeId)
                .WhereIf(studentIds != null && studentIds.Count > 0, e => e.Student != null && studentIds.Contains(e.Student.Id));
    }

    /// <summary>
    /// Returns one page of students without lookups and without joins. It takes no appUserId,
    /// lookup-id or studentIds arguments, so callers that need those filters must use
    /// GetListWithNavigationPropertiesAsync.
    /// </summary>
    public virtual async Task<List<Student>> GetListAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? serialNumber = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        Gender? gender = null,
        DateTime? checkInDateMin = null,
        DateTime? checkInDateMax = null,
        DateTime? checkOutDateMin = null,
        DateTime? checkOutDateMax = null,
        StudentStatus? state = null,
        string? nationality = null,
        bool? isActive = null,
        string? registeredResidence = null,
        string? remark = null,
        DateTime? birthdayMin = null,
        DateTime? birthdayMax = null,
        Guid? bunkId = null,
        Guid? dormitoryRoomId = null,
        string? professionalCourseAppraisal = null,
        string? literacyCourseAppraisal = null,
        string? fullName = null,
        int? pointsBalanceMin = null,
        int? pointsBalanceMax = null,
        string? attendingSchool = null,
        StudentProcessStatus? processState = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        // Because GetQueryableAsync yields IQueryable<Student>, overload resolution picks the
        // Student ApplyFilter overload rather than the joined one.
        var query = ApplyFilter((await GetQueryableAsync()), filterText, name, surname, serialNumber, phoneNumber, iDNumber, gender, checkInDateMin, checkInDateMax, checkOutDateMin, checkOutDateMax, state, nationality, isActive, registeredResidence, remark, birthdayMin, birthdayMax, bunkId, dormitoryRoomId, professionalCourseAppraisal, literacyCourseAppraisal, fullName, pointsBalanceMin, pointsBalanceMax, attendingSchool, processState);
        // The false variant of the default sorting is used because member paths here resolve
        // directly on Student, such as Name, not Student.Name.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? StudentConsts.GetDefaultSorting(false) : sorting);
        // Paging works as in GetListWithNavigationPropertiesAsync: rows are skipped, then taken,
        // from the sorted result.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Counts the rows that GetListWithNavigationPropertiesAsync would match with the same
    /// arguments, ignoring paging and sorting, so callers can report a total next to a page. It
    /// takes the full argument set, including the lookup ids and studentIds.
    /// </summary>
    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        string? name = null,
        string? surname = null,
        string? serialNumber = null,
        string? phoneNumber = null,
        string? iDNumber = null,
        Gender? gender = null,
        DateTime? checkInDateMin = null,
        DateTime? checkInDateMax = null,
        DateTime? checkOutDateMin = null,
        DateTime? checkOutDateMax = null,
        StudentStatus? state = null,
        string? nationality = null,
        bool? isActive = null,
        string? registeredResidence = null,
        string? remark = null,
        DateTime? birthdayMin = null,
        DateTime? birthdayMax = null,
        Guid? bunkId = null,
        Guid? dormitoryRoomId = null,
        string? professionalCourseAppraisal = null,
        string? literacyCourseAppraisal = null,
        string? fullName = null,
        int? pointsBalanceMin = null,
        int? pointsBalanceMax = null,
        string? attendingSchool = null,
        StudentProcessStatus? processState = null,
        Guid? appUserId = null,
        Guid? termId = null,
        Guid? gradeId = null,
        Guid? classId = null,
        Guid? contactWayId = null,
        Guid? schoolUnitId = null,
        Guid? ageId = null,
        Guid? schoolGradeId = null,
        List<Guid> studentIds = null,
        CancellationToken cancellationToken = default)
    {
        // The joined query is needed because the lookup-id filters test the joined entities;
        // counting plain students could not apply them.
        var query = await GetQueryForNavigationPropertiesAsync();
        // This argument list must stay in step with the list call above, or the reported total
        // would disagree with the rows that can be paged through.
        query=ApplyFilter(query, filterText, name, surname, serialNumber, phoneNumber, iDNumber, gender, checkInDateMin, checkInDateMax, checkOutDateMin, checkOutDateMax, state, nationality, isActive, registeredResidence, remark, birthdayMin, birthdayMax, bunkId, dormitoryRoomId, professionalCourseAppraisal, literacyCourseAppraisal, fullName, pointsBalanceMin, pointsBalanceMax, attendingSchool, processState, appUserId, termId, gradeId, classId, contactWayId, schoolUnitId, ageId, schoolGradeId, studentIds);
        // LongCountAsync returns a long, so a very large result cannot overflow an int. The token
        // goes through the base repository's GetCancellationToken instead of directly to the
        // query.
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));        
    }

    /// <summary>
    /// Filters plain students with the same conditions as the first part of the joined overload,
    /// applied to Student members directly. A change to one of these shared filters needs the same
    /// change in both overloads, or GetListAsync and GetListWithNavigationPropertiesAsync will
    /// disagree for the same arguments.
    /// </summary>
    protected virtual IQueryable<Student> ApplyFilter(
        IQueryable<Student> query,
        string? filterText = null,
            string? name = null,
            string? surname = null,
            string? serialNumber = null,
            string? phoneNumber = null,
            string? iDNumber = null,
            Gender? gender = null,
            DateTime? checkInDateMin = null,
            DateTime? checkInDateMax = null,
            DateTime? checkOutDateMin = null,
            DateTime? checkOutDateMax = null,
            StudentStatus? state = null,
            string? nationality = null,
            bool? isActive = null,
            string? registeredResidence = null,
            string? remark = null,
            DateTime? birthdayMin = null,
            DateTime? birthdayMax = null,
            Guid? bunkId = null,
            Guid? dormitoryRoomId = null,
            string? professionalCourseAppraisal = null,
            string? literacyCourseAppraisal = null,
            string? fullName = null,
            int? pointsBalanceMin = null,
            int? pointsBalanceMax = null,
            string? attendingSchool = null,
            StudentProcessStatus? processState = null)
    {
        // All ranges are inclusive; for example, pointsBalanceMin 10 with pointsBalanceMax 50
        // keeps balances from 10 to 50, including both. A row with a null text column fails that
        // column's Contains test, so it is only matched through another column.
        return query
                .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Name.Contains(filterText) || e.Surname.Contains(filterText) || e.SerialNumber.Contains(filterText) || e.PhoneNumber.Contains(filterText) || e.IDNumber.Contains(filterText) || e.Nationality.Contains(filterText) || e.RegisteredResidence.Contains(filterText) || e.Remark.Contains(filterText) || e.ProfessionalCourseAppraisal.Contains(filterText) || e.LiteracyCourseAppraisal.Contains(filterText) || e.FullName.Contains(filterText) || e.AttendingSchool.Contains(filterText))
                .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name))
                .WhereIf(!string.IsNullOrWhiteSpace(surname), e => e.Surname.Contains(surname))
                .WhereIf(!string.IsNullOrWhiteSpace(serialNumber), e => e.SerialNumber.Contains(serialNumber))
                .WhereIf(!string.IsNullOrWhiteSpace(phoneNumber), e => e.PhoneNumber.Contains(phoneNumber))
                .WhereIf(!string.IsNullOrWhiteSpace(iDNumber), e => e.IDNumber.Contains(iDNumber))
                .WhereIf(gender.HasValue, e => e.Gender == gender)
                .WhereIf(checkInDateMin.HasValue, e => e.CheckInDate >= checkInDateMin.Value)
                .WhereIf(checkInDateMax.HasValue, e => e.CheckInDate <= checkInDateMax.Value)
                .WhereIf(checkOutDateMin.HasValue, e => e.CheckOutDate >= checkOutDateMin.Value)
                .WhereIf(checkOutDateMax.HasValue, e => e.CheckOutDate <= checkOutDateMax.Value)
                .WhereIf(state.HasValue, e => e.State == state)
                .WhereIf(!string.IsNullOrWhiteSpace(nationality), e => e.Nationality.Contains(nationality))
                .WhereIf(isActive.HasValue, e => e.IsActive == isActive)
                .WhereIf(!string.IsNullOrWhiteSpace(registeredResidence), e => e.RegisteredResidence.Contains(registeredResidence))
                .WhereIf(!string.IsNullOrWhiteSpace(remark), e => e.Remark.Contains(remark))
                .WhereIf(birthdayMin.HasValue, e => e.Birthday >= birthdayMin.Value)
                .WhereIf(birthdayMax.HasValue, e => e.Birthday <= birthdayMax.Value)
                .WhereIf(bunkId.HasValue, e => e.BunkId == bunkId)
                .WhereIf(dormitoryRoomId.HasValue, e => e.DormitoryRoomId == dormitoryRoomId)
                .WhereIf(!string.IsNullOrWhiteSpace(professionalCourseAppraisal), e => e.ProfessionalCourseAppraisal.Contains(professionalCourseAppraisal))
                .WhereIf(!string.IsNullOrWhiteSpace(literacyCourseAppraisal), e => e.LiteracyCourseAppraisal.Contains(literacyCourseAppraisal))
                .WhereIf(!string.IsNullOrWhiteSpace(fullName), e => e.FullName.Contains(fullName))
                .WhereIf(pointsBalanceMin.HasValue, e => e.PointsBalance >= pointsBalanceMin.Value)
                .WhereIf(pointsBalanceMax.HasValue, e => e.PointsBalance <= pointsBalanceMax.Value)
                .WhereIf(!string.IsNullOrWhiteSpace(attendingSchool), e => e.AttendingSchool.Contains(attendingSchool))
                .WhereIf(processState.HasValue, e => e.ProcessState == processState);
    }
}
