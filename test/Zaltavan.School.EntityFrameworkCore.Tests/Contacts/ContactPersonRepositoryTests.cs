/*
 * Checks that IContactPersonRepository joins each contact person to the student it belongs to. It
 * also checks filtering on display order and student id, and sorting on the joined names before
 * paging. Rows are seeded through AddAsync on the shared test base, one set per test.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.Students;

namespace Zaltavan.School.Contacts;

public class ContactPersonRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Contact_person_queries_answer_a_filter_with_the_student()
    {
        var ann = await AddAsync(new Student { Name = "Ann" });
        var bob = await AddAsync(new Student { Name = "Bob" });
        var mum = await AddAsync(new ContactPerson { Name = "Mum", StudentId = ann.Id, DisplayOrder = 1 });
        // Dad belongs to another student and has DisplayOrder 2, so the 1-to-1 range must leave
        // Mum alone, paired with Ann.
        await AddAsync(new ContactPerson { Name = "Dad", StudentId = bob.Id, DisplayOrder = 2 });
        var repository = GetRequiredService<IContactPersonRepository>();

        var found = await repository.GetWithNavigationPropertiesAsync(mum.Id);
        Assert.Equal(("Mum", "Ann"), (found.ContactPerson.Name, found.Student.Name));
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));

        Assert.Equal("Ann", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(displayOrderMin: 1, displayOrderMax: 1)).Student.Name);
        Assert.Equal(mum.Id, Assert.Single(await repository.GetListAsync(displayOrderMin: 1, displayOrderMax: 1)).Id);
        Assert.Equal(1, await repository.GetCountAsync(displayOrderMin: 1, displayOrderMax: 1));
    }

    [Fact]
    public async Task Contact_person_list_narrows_by_student_and_sorts_through_it_before_paging()
    {
        var ann = await AddAsync(new Student { Name = "Ann" });
        var bob = await AddAsync(new Student { Name = "Bob" });
        await AddAsync(new ContactPerson { Name = "Mum", StudentId = ann.Id });
        await AddAsync(new ContactPerson { Name = "Gran", StudentId = ann.Id });
        await AddAsync(new ContactPerson { Name = "Dad", StudentId = bob.Id });
        var repository = GetRequiredService<IContactPersonRepository>();

        Assert.Equal(2, await repository.GetCountAsync(studentId: ann.Id));
        Assert.Equal(3, await repository.GetCountAsync(studentId: Guid.Empty));
        // The rows went in as Mum, Gran, Dad, so this alphabetical result comes from the
        // repository's default order, not from insertion order.
        Assert.Equal(new[] { "Dad", "Gran", "Mum" }, (await repository.GetListWithNavigationPropertiesAsync(studentId: Guid.Empty)).Select(e => e.ContactPerson.Name));
        // Student name descending puts Bob's Dad first, then Ann's two rows ordered by contact
        // name, Gran before Mum; skipping one and taking one leaves Gran.
        var page = await repository.GetListWithNavigationPropertiesAsync(sorting: "Student.Name desc, ContactPerson.Name", skipCount: 1, maxResultCount: 1);
        Assert.Equal("Gran", Assert.Single(page).ContactPerson.Name);
        // Name descending gives Mum, Gran, Dad, and skipping one leaves Gran and Dad.
        Assert.Equal(new[] { "Gran", "Dad" }, (await repository.GetListAsync(sorting: "Name desc", skipCount: 1)).Select(e => e.Name));
    }
}
