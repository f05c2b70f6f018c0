/*
 * Exercises the student repository and the repositories for a student's class links and class
 * history against seeded rows. Each test adds entities through the base class helper, resolves a
 * repository from the service container, and then checks single lookups with related rows, text
 * and range filters, filters on related ids, sorting and paging. Related rows are seeded in the
 * same test, so ids given to filters either point at real rows or, on purpose, at fresh Guids with
 * no row behind them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.Ages;
using Zaltavan.School.Classes;
using Zaltavan.School.Contacts;
using Zaltavan.School.Grades;
using Zaltavan.School.SchoolGrades;
using Zaltavan.School.Schools;
using Zaltavan.School.Terms;

namespace Zaltavan.School.Students;

public class StudentRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Student_queries_answer_a_filter_with_related_rows()
    {
        var term = await AddAsync(new Term { Name = "Autumn" });
        // Ann's ClassId is a fresh Guid with no Class row, so her lookup must still return her
        // with Class left null rather than dropping her; Bob has no term at all.
        var ann = await AddAsync(new Student { Name = "Ann", TermId = term.Id, ClassId = Guid.NewGuid() });
        await AddAsync(new Student { Name = "Bob" });
        var repository = GetRequiredService<EfCoreStudentRepository>();

        var found = await repository.GetWithNavigationPropertiesAsync(ann.Id);
        Assert.Equal(("Ann", "Autumn"), (found.Student.Name, found.Term.Name));
        Assert.Null(found.Class);
        // An unknown student id is expected to yield null rather than throw.
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));

        // "nn" matches only Ann's name, so the list with related rows, the plain list and the
        // count must all agree on that one row.
        var list = await repository.GetListWithNavigationPropertiesAsync(filterText: "nn");
        Assert.Equal("Autumn", Assert.Single(list).Term.Name);
        Assert.Equal(ann.Id, Assert.Single(await repository.GetListAsync(filterText: "nn")).Id);
        Assert.Equal(1, await repository.GetCountAsync(filterText: "nn"));
    }

    [Fact]
    public async Task Student_list_keeps_range_ends_and_ignores_blank_text_and_empty_ids()
    {
        // A fixed day puts Bob's check-in exactly one day later, just outside a range closed at
        // this day.
        var day = new DateTime(2024, 9, 1);
        var ann = await AddAsync(new Student { Name = "Ann", CheckInDate = day, PointsBalance = 5 });
        await AddAsync(new Student { Name = "Bob", CheckInDate = day.AddDays(1), PointsBalance = 6 });
        var repository = GetRequiredService<EfCoreStudentRepository>();

        // Min and max are both set to Ann's exact values (this day, 5 points), so Ann is returned
        // only if both bounds are inclusive, while Bob's next day and 6 points fall outside.
        Assert.Equal(ann.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(checkInDateMin: day, checkInDateMax: day)).Student.Id);
        Assert.Equal(ann.Id, Assert.Single(await repository.GetListAsync(pointsBalanceMin: 5, pointsBalanceMax: 5)).Id);
        // A whitespace filter text, an empty name and Guid.Empty ids must each count as no filter,
        // so both students are counted.
        Assert.Equal(2, await repository.GetCountAsync(filterText: " ", name: "", termId: Guid.Empty, classId: Guid.Empty));
    }

    [Fact]
    public async Task Student_list_narrows_by_each_related_id_and_by_student_ids()
    {
        var term = await AddAsync(new Term { Name = "T" });
        var grade = await AddAsync(new Grade { Name = "G" });
        var @class = await AddAsync(new Class { Name = "C" });
        var contactWay = await AddAsync(new ContactWay { Name = "W" });
        var unit = await AddAsync(new SchoolUnit { Name = "U" });
        var age = await AddAsync(new Age { Name = "A" });
        var schoolGrade = await AddAsync(new SchoolGrade { Name = "S" });
        // Ann carries all seven related ids plus an AppUserId and Bob carries none, so a count of
        // one for each filter proves that filter was applied.
        var ann = await AddAsync(new Student
        {
            Name = "Ann", TermId = term.Id, GradeId = grade.Id, ClassId = @class.Id, ContactWayId = contactWay.Id,
            SchoolUnitId = unit.Id, AgeId = age.Id, SchoolGradeId = schoolGrade.Id, AppUserId = Guid.NewGuid(),
        });
        var bob = await AddAsync(new Student { Name = "Bob" });
        var repository = GetRequiredService<EfCoreStudentRepository>();

        var found = await repository.GetWithNavigationPropertiesAsync(ann.Id);
        // Joining the seven related names checks in one assertion that every navigation property
        // was loaded; a missing one would throw on null.
        Assert.Equal("TGCWUAS", found.Term.Name + found.Grade.Name + found.Class.Name + found.ContactWay.Name + found.SchoolUnit.Name + found.Age.Name + found.SchoolGrade.Name);
        var counts = new[]
        {
            await repository.GetCountAsync(termId: term.Id),
            await repository.GetCountAsync(gradeId: grade.Id),
            await repository.GetCountAsync(classId: @class.Id),
            await repository.GetCountAsync(contactWayId: contactWay.Id),
            await repository.GetCountAsync(schoolUnitId: unit.Id),
            await repository.GetCountAsync(ageId: age.Id),
            await repository.GetCountAsync(schoolGradeId: schoolGrade.Id),
            await repository.GetCountAsync(appUserId: ann.AppUserId),
        };
        Assert.All(counts, count => Assert.Equal(1, count));
        // studentIds narrows the result to the listed ids, here only Bob, who has no related rows.
        Assert.Equal(bob.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(studentIds: new List<Guid> { bob.Id })).Student.Id);
        Assert.Equal(1, await repository.GetCountAsync(studentIds: new List<Guid> { bob.Id }));
    }

    [Fact]
    public async Task Student_list_sorts_by_default_or_through_a_related_member_before_paging()
    {
        // Ann goes in class B and Cid in class A, so ordering by class name differs from ordering
        // by student name; Bob has no class.
        var first = await AddAsync(new Class { Name = "A" });
        var second = await AddAsync(new Class { Name = "B" });
        await AddAsync(new Student { Name = "Cid", ClassId = first.Id });
        await AddAsync(new Student { Name = "Ann", ClassId = second.Id });
        await AddAsync(new Student { Name = "Bob" });
        var repository = GetRequiredService<EfCoreStudentRepository>();

        // A blank sorting string falls back to the default order, which must be by name since rows
        // were inserted as Cid, Ann, Bob.
        Assert.Equal(new[] { "Ann", "Bob", "Cid" }, (await repository.GetListWithNavigationPropertiesAsync(sorting: " ")).Select(e => e.Student.Name));
        // Paging follows the default order: skipping one of Ann, Bob, Cid and taking two leaves
        // Bob and Cid.
        Assert.Equal(new[] { "Bob", "Cid" }, (await repository.GetListAsync(skipCount: 1, maxResultCount: 2)).Select(e => e.Name));
        // Sorting through the related class name descending puts Ann (B) before Cid (A), so skip
        // one, take one gives Cid; Bob, with no class, must sort after both for this to hold.
        var page = await repository.GetListWithNavigationPropertiesAsync(sorting: "Class.Name desc", skipCount: 1, maxResultCount: 1);
        Assert.Equal("Cid", Assert.Single(page).Student.Name);
    }

    [Fact]
    public async Task Student_class_queries_answer_a_filter()
    {
        var student = await AddAsync(new Student { Name = "Ann" });
        var first = await AddAsync(new Class { Name = "A" });
        var second = await AddAsync(new Class { Name = "B" });
        // The two links differ in display order and in which text field is set, so a range filter
        // and a text filter can each pick out one of them.
        await AddAsync(new StudentClass { StudentId = student.Id, ClassId = first.Id, DisplayOrder = 1, CheckInReason = "new" });
        await AddAsync(new StudentClass { StudentId = student.Id, ClassId = second.Id, DisplayOrder = 2, Description = "moved" });
        var repository = GetRequiredService<IStudentClassRepository>();

        Assert.Equal(first.Id, Assert.Single(await repository.GetListAsync(displayOrderMin: 1, displayOrderMax: 1)).ClassId);
        Assert.Equal(1, await repository.GetCountAsync(displayOrderMin: 1, displayOrderMax: 1));
        // "mov" appears only in the second link's Description, so the text filter must search that
        // field.
        Assert.Equal(second.Id, Assert.Single(await repository.GetListAsync(filterText: "mov")).ClassId);
        Assert.Equal(new[] { 2, 1 }, (await repository.GetListAsync(sorting: "DisplayOrder desc")).Select(e => e.DisplayOrder));
    }

    [Fact]
    public async Task Student_class_history_queries_answer_a_filter()
    {
        var student = await AddAsync(new Student { Name = "Ann" });
        var first = await AddAsync(new Class { Name = "A" });
        var second = await AddAsync(new Class { Name = "B" });
        var day = new DateTime(2024, 9, 1);
        // Changed times one day apart let a range closed at the first day select only the first
        // entry.
        await AddAsync(new StudentClassHistory { StudentId = student.Id, ClassId = first.Id, ChangedTime = day, Reason = "joined" });
        await AddAsync(new StudentClassHistory { StudentId = student.Id, ClassId = second.Id, ChangedTime = day.AddDays(1), Reason = "moved" });
        var repository = GetRequiredService<IStudentClassHistoryRepository>();

        Assert.Equal(first.Id, Assert.Single(await repository.GetListAsync(changedTimeMin: day, changedTimeMax: day)).ClassId);
        Assert.Equal(1, await repository.GetCountAsync(changedTimeMin: day, changedTimeMax: day));
        // Filtering on classId returns only the history entry for that class.
        Assert.Equal(second.Id, Assert.Single(await repository.GetListAsync(classId: second.Id)).ClassId);
    }
}
