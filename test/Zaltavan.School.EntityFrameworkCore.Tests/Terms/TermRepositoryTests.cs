/*
 * Checks the term repository: single and list lookups that carry the term's measure unit, period
 * range filters, a filter on the unit id, and sorting through the unit's name before paging. Each
 * test seeds its own units and terms and resolves the repository through the base class.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Zaltavan.School.Terms;

public class TermRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Term_queries_answer_a_filter_with_the_measure_unit()
    {
        var week = await AddAsync(new TermMeasureUnit { Name = "Week" });
        var autumn = await AddAsync(new Term { Name = "Autumn", Period = 12, TermMeasureUnitId = week.Id });
        // Spring points at a unit id with no row, so its lookup must still return the term with a
        // null unit.
        var spring = await AddAsync(new Term { Name = "Spring", Period = 14, TermMeasureUnitId = Guid.NewGuid() });
        var repository = GetRequiredService<ITermRepository>();

        var found = await repository.GetWithNavigationPropertiesAsync(autumn.Id);
        Assert.Equal(("Autumn", "Week"), (found.Term.Name, found.TermMeasureUnit.Name));
        Assert.Null((await repository.GetWithNavigationPropertiesAsync(spring.Id)).TermMeasureUnit);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));

        // With periods 12 and 14, the inclusive range 12 to 12 leaves only Autumn in all three
        // query forms.
        Assert.Equal("Week", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(periodMin: 12, periodMax: 12)).TermMeasureUnit.Name);
        Assert.Equal(autumn.Id, Assert.Single(await repository.GetListAsync(periodMin: 12, periodMax: 12)).Id);
        Assert.Equal(1, await repository.GetCountAsync(periodMin: 12, periodMax: 12));
    }

    [Fact]
    public async Task Term_list_narrows_by_measure_unit_and_sorts_through_it_before_paging()
    {
        var month = await AddAsync(new TermMeasureUnit { Name = "Month" });
        var week = await AddAsync(new TermMeasureUnit { Name = "Week" });
        await AddAsync(new Term { Name = "Autumn", TermMeasureUnitId = week.Id });
        await AddAsync(new Term { Name = "Spring", TermMeasureUnitId = month.Id });
        await AddAsync(new Term { Name = "Summer" });
        var repository = GetRequiredService<ITermRepository>();

        Assert.Equal("Spring", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(termMeasureUnitId: month.Id)).Term.Name);
        Assert.Equal(1, await repository.GetCountAsync(termMeasureUnitId: month.Id));
        // Blank text and a Guid.Empty unit id must be ignored, so all three terms are counted.
        Assert.Equal(3, await repository.GetCountAsync(filterText: " ", termMeasureUnitId: Guid.Empty));
        Assert.Equal(new[] { "Autumn", "Spring", "Summer" }, (await repository.GetListWithNavigationPropertiesAsync()).Select(e => e.Term.Name));
        // Descending by unit name orders Autumn (Week), Spring (Month), then Summer with no unit,
        // so skipping one and taking one gives Spring.
        var page = await repository.GetListWithNavigationPropertiesAsync(sorting: "TermMeasureUnit.Name desc", skipCount: 1, maxResultCount: 1);
        Assert.Equal("Spring", Assert.Single(page).Term.Name);
        // Without sorting, skipping one term and taking one also yields Spring.
        Assert.Equal(new[] { "Spring" }, (await repository.GetListAsync(skipCount: 1, maxResultCount: 1)).Select(e => e.Name));
    }
}
