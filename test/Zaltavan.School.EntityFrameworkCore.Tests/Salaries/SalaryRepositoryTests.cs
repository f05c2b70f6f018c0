/*
 * Tests the salary, pay item, pay unit and pay-structure link repositories on one set of rows that
 * each test builds first with AddRowsAsync. The fields hold the saved rows so that results can be
 * compared with them directly. Each repository gets one fully linked row and one whose navigation
 * is missing, with amounts 9.5 and 10.25 on every money column. The tests check lookups with null
 * navigations, text, related-id and money filters, and default and related-member sorting with
 * paging.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.Staffs;

namespace Zaltavan.School.Salaries;

public class SalaryRepositoryTests : SchoolTestBase
{
    /// <summary>
    /// These fields stay null until AddRowsAsync fills them, so every test reads them only after
    /// calling it.
    /// </summary>
    private Staff _ann = null!;
    private Salary _march = null!, _april = null!;
    private PayStructure _standard = null!;
    private PayUnitCategory _category = null!;
    private PayUnit _wage = null!, _bonus = null!;
    private PayItem _wageItem = null!, _bonusItem = null!;
    private PayStructurePayUnit _wageLink = null!, _bonusLink = null!;

    // Rows are added against name order (March before April, Wage before Bonus); April's staff row
    // and pay structure are missing, and so are Bonus's category and the Bonus item's pay unit;
    // the Bonus link has another pay structure.
    private async Task AddRowsAsync()
    {
        _ann = await AddAsync(new Staff { Name = "Ann" });
        _standard = await AddAsync(new PayStructure { Name = "Standard" });
        // As text, 10.25 would sort before 9.5, so the range from 9.6 to 10.25 below finds April
        // only when amounts compare as numbers.
        _march = await AddAsync(new Salary { Name = "March", StaffId = _ann.Id, PayStructureId = _standard.Id, PlannedCost = 9.5m });
        _april = await AddAsync(new Salary { Name = "April", StaffId = Guid.NewGuid(), PlannedCost = 10.25m });
        _category = await AddAsync(new PayUnitCategory { Name = "Base" });
        _wage = await AddAsync(new PayUnit { Name = "Wage", Alias = "W", PayUnitCategoryId = _category.Id });
        _bonus = await AddAsync(new PayUnit { Name = "Bonus", Alias = "B" });
        _wageItem = await AddAsync(new PayItem { Name = "Wage", SalaryId = _march.Id, PayUnitId = _wage.Id, Due = 9.5m });
        _bonusItem = await AddAsync(new PayItem { Name = "Bonus", SalaryId = _april.Id, Due = 10.25m });
        _wageLink = await AddAsync(new PayStructurePayUnit { PayStructureId = _standard.Id, PayUnitId = _wage.Id, BaseAmount = 9.5m });
        _bonusLink = await AddAsync(new PayStructurePayUnit { PayStructureId = (await AddAsync(new PayStructure { Name = "Other" })).Id, PayUnitId = _bonus.Id, BaseAmount = 10.25m });
    }

    [Fact]
    public async Task Salary_repository_reads_salaries_with_their_staff()
    {
        await AddRowsAsync();
        var repository = GetRequiredService<ISalaryRepository>();

        // March's staff navigation should equal the Ann row saved in AddRowsAsync.
        Assert.Equal(_ann, (await repository.GetWithNavigationPropertiesAsync(_march.Id)).Staff);
        // April's staff id points at no row, yet the salary is still returned, with a null Staff.
        Assert.Null((await repository.GetWithNavigationPropertiesAsync(_april.Id)).Staff);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // "Mar" matches March only.
        Assert.Equal(_march, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(filterText: "Mar")).Salary);
        Assert.Equal(_march, Assert.Single(await repository.GetListAsync(filterText: "Mar")));
        Assert.Equal(1, await repository.GetCountAsync(filterText: "Mar"));
    }

    [Fact]
    public async Task PayItem_repository_reads_items_with_their_salary_and_pay_unit()
    {
        await AddRowsAsync();
        var repository = GetRequiredService<IPayItemRepository>();

        var found = await repository.GetWithNavigationPropertiesAsync(_wageItem.Id);
        Assert.Equal((_march, _wage), (found.Salary, found.PayUnit));
        // The Bonus item has no pay unit, so PayUnit comes back null.
        Assert.Null((await repository.GetWithNavigationPropertiesAsync(_bonusItem.Id)).PayUnit);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // "Wa" matches the Wage item and not the Bonus item.
        Assert.Equal(_wageItem, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(filterText: "Wa")).PayItem);
        Assert.Equal(_wageItem, Assert.Single(await repository.GetListAsync(filterText: "Wa")));
        Assert.Equal(1, await repository.GetCountAsync(filterText: "Wa"));
    }

    [Fact]
    public async Task PayUnit_repository_reads_units_with_their_category()
    {
        await AddRowsAsync();
        var repository = GetRequiredService<IPayUnitRepository>();

        Assert.Equal(_category, (await repository.GetWithNavigationPropertiesAsync(_wage.Id)).PayUnitCategory);
        // Bonus has no category, so its lookup returns a null PayUnitCategory.
        Assert.Null((await repository.GetWithNavigationPropertiesAsync(_bonus.Id)).PayUnitCategory);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // Only Bonus has a B in its name or alias, and Wage is expected not to match through its
        // category name Base.
        Assert.Equal(_bonus, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(filterText: "B")).PayUnit);
        Assert.Equal(_bonus, Assert.Single(await repository.GetListAsync(filterText: "B")));
        Assert.Equal(1, await repository.GetCountAsync(filterText: "B"));
    }

    [Fact]
    public async Task PayStructurePayUnit_repository_reads_links_with_their_pay_unit()
    {
        await AddRowsAsync();
        var repository = GetRequiredService<IPayStructurePayUnitRepository>();

        Assert.Equal(_wage, (await repository.GetWithNavigationPropertiesAsync(_wageLink.Id)).PayUnit);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // A lower bound of 9.6 keeps the 10.25 Bonus link and drops the 9.5 Wage link.
        Assert.Equal(_bonusLink, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(baseAmountMin: 9.6m)).PayStructurePayUnit);
        Assert.Equal(_bonusLink, Assert.Single(await repository.GetListAsync(baseAmountMin: 9.6m)));
        Assert.Equal(1, await repository.GetCountAsync(baseAmountMin: 9.6m));
    }

    [Fact]
    public async Task Money_ranges_keep_both_ends_and_compare_as_numbers()
    {
        await AddRowsAsync();
        var salaries = GetRequiredService<ISalaryRepository>();
        var items = GetRequiredService<IPayItemRepository>();
        var links = GetRequiredService<IPayStructurePayUnitRepository>();

        // Equal bounds of 9.5 keep March, so both ends are inclusive.
        Assert.Equal(_march, Assert.Single(await salaries.GetListWithNavigationPropertiesAsync(plannedCostMin: 9.5m, plannedCostMax: 9.5m)).Salary);
        Assert.Equal(_april, Assert.Single(await salaries.GetListAsync(plannedCostMin: 9.6m, plannedCostMax: 10.25m)));
        Assert.Equal(_wageItem, Assert.Single(await items.GetListWithNavigationPropertiesAsync(dueMin: 9.5m, dueMax: 9.5m)).PayItem);
        Assert.Equal(_bonusItem, Assert.Single(await items.GetListAsync(dueMin: 10.25m, dueMax: 10.25m)));
        // The same equal bounds on a link amount keep only the Wage link.
        Assert.Equal(_wageLink, Assert.Single(await links.GetListAsync(baseAmountMin: 9.5m, baseAmountMax: 9.5m)));
    }

    [Fact]
    public async Task Related_id_filters_keep_the_rows_of_that_row_and_blank_text_or_empty_ids_add_no_condition()
    {
        await AddRowsAsync();
        var salaries = GetRequiredService<ISalaryRepository>();
        var items = GetRequiredService<IPayItemRepository>();
        var units = GetRequiredService<IPayUnitRepository>();
        var links = GetRequiredService<IPayStructurePayUnitRepository>();

        Assert.Equal(_march, Assert.Single(await salaries.GetListWithNavigationPropertiesAsync(staffId: _ann.Id)).Salary);
        // Only March is on the Standard structure, because April has none.
        Assert.Equal(_march, Assert.Single(await salaries.GetListWithNavigationPropertiesAsync(payStructureId: _standard.Id)).Salary);
        Assert.Equal(1, await salaries.GetCountAsync(payStructureId: _standard.Id));
        Assert.Equal(_standard, (await salaries.GetWithNavigationPropertiesAsync(_march.Id)).PayStructure);
        // April was saved without a pay structure, so PayStructure is null.
        Assert.Null((await salaries.GetWithNavigationPropertiesAsync(_april.Id)).PayStructure);
        // The salary filter finds the Bonus item even though April has no staff row.
        Assert.Equal(_bonusItem, Assert.Single(await items.GetListWithNavigationPropertiesAsync(salaryId: _april.Id)).PayItem);
        // Only the Wage item points at the Wage unit.
        Assert.Equal(1, await items.GetCountAsync(payUnitId: _wage.Id));
        Assert.Equal(_wage, Assert.Single(await units.GetListWithNavigationPropertiesAsync(payUnitCategoryId: _category.Id)).PayUnit);
        // The Bonus link sits on the Other structure, and the pay unit filter still finds it.
        Assert.Equal(_bonusLink, Assert.Single(await links.GetListWithNavigationPropertiesAsync(payUnitId: _bonus.Id)).PayStructurePayUnit);
        Assert.Equal(_bonusLink, Assert.Single(await links.GetListAsync(payUnitId: _bonus.Id)));
        Assert.Equal(_wageLink, Assert.Single(await links.GetListWithNavigationPropertiesAsync(payStructureId: _standard.Id)).PayStructurePayUnit);
        Assert.Equal(1, await links.GetCountAsync(payStructureId: _standard.Id));
        Assert.Equal(_standard, (await links.GetWithNavigationPropertiesAsync(_wageLink.Id)).PayStructure);

        // Whitespace text, an empty name and Guid.Empty ids add no condition, so both salaries
        // count.
        Assert.Equal(2, await salaries.GetCountAsync(filterText: " ", name: "", staffId: Guid.Empty, payStructureId: Guid.Empty));
        // Both items count, including Bonus with no pay unit.
        Assert.Equal(2, await items.GetCountAsync(filterText: " ", salaryId: Guid.Empty, payUnitId: Guid.Empty));
        // Both units count, including Bonus with no category.
        Assert.Equal(2, await units.GetCountAsync(filterText: " ", alias: "", payUnitCategoryId: Guid.Empty));
        // Both links count, though they sit on different pay structures.
        Assert.Equal(2, await links.GetCountAsync(payUnitId: Guid.Empty, payStructureId: Guid.Empty));
    }

    [Fact]
    public async Task Pay_lists_sort_by_name_when_blank_or_by_a_related_member_and_page_after_sorting()
    {
        await AddRowsAsync();
        var items = GetRequiredService<IPayItemRepository>();
        var salaries = GetRequiredService<ISalaryRepository>();

        // The Wage item belongs to March and the Bonus item to April. March sorts after April, so
        // descending order puts the Wage item first.
        Assert.Equal(new[] { _wageItem, _bonusItem }, (await items.GetListWithNavigationPropertiesAsync(sorting: "Salary.Name desc")).Select(e => e.PayItem));
        // With no sorting, items come back by name, Bonus then Wage, so skipping one leaves Wage.
        Assert.Equal(_wageItem, Assert.Single(await items.GetListAsync(maxResultCount: 1, skipCount: 1)));
        // Salaries by name are April then March, so a page of one after skipping one is March.
        Assert.Equal(_march, Assert.Single(await salaries.GetListWithNavigationPropertiesAsync(maxResultCount: 1, skipCount: 1)).Salary);
    }
}
