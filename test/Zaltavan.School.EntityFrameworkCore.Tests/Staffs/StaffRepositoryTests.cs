/*
 * Tests the staff repository, taken by its class EfCoreStaffRepository, together with the staff
 * annual cost and staff pay structure repositories. Helpers add Ann with the Teacher job and Bob
 * with none, then one cost row and one pay row for each, with 9.5 for Ann and 10.25 for Bob. The
 * cost and pay helpers take the staff rows, so AddStaffAsync runs first. The tests cover the job
 * lookup, DeleteAllAsync, text, related-id and money filters, and sorting with paging.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.Salaries;
using Zaltavan.School.Users;

namespace Zaltavan.School.Staffs;

public class StaffRepositoryTests : SchoolTestBase
{
    // Bob (no job) is added before Ann (Teacher), against name order.
    private async Task<(Staff Ann, Staff Bob, Job Teacher)> AddStaffAsync()
    {
        var teacher = await AddAsync(new Job { Name = "Teacher" });
        var bob = await AddAsync(new Staff { Name = "Bob" });
        var ann = await AddAsync(new Staff { Name = "Ann", JobId = teacher.Id });
        return (ann, bob, teacher);
    }

    private async Task<(StaffAnnualCost Ann, StaffAnnualCost Bob)> AddCostsAsync(Staff ann, Staff bob)
    {
        // The codes FY24 and FY25 let the filter text "24" pick Ann's row alone.
        var annCost = await AddAsync(new StaffAnnualCost { StaffId = ann.Id, FiscalYearCode = "FY24", EstimatedCost = 9.5m });
        return (annCost, await AddAsync(new StaffAnnualCost { StaffId = bob.Id, FiscalYearCode = "FY25", EstimatedCost = 10.25m }));
    }

    private async Task<(StaffPayStructure Ann, StaffPayStructure Bob)> AddPaysAsync(Staff ann, Staff bob)
    {
        // Each pay row gets its own new pay structure, named A or B, so a pay structure id filter
        // separates them.
        var annPay = await AddAsync(new StaffPayStructure { StaffId = ann.Id, PayStructureId = (await AddAsync(new PayStructure { Name = "A" })).Id, ActualCost = 9.5m });
        return (annPay, await AddAsync(new StaffPayStructure { StaffId = bob.Id, PayStructureId = (await AddAsync(new PayStructure { Name = "B" })).Id, ActualCost = 10.25m }));
    }

    [Fact]
    public async Task Staff_repository_reads_staff_with_their_job()
    {
        var (ann, bob, teacher) = await AddStaffAsync();
        var repository = GetRequiredService<EfCoreStaffRepository>();

        Assert.Equal(teacher.Id, (await repository.GetWithNavigationPropertiesAsync(ann.Id)).Job.Id);
        // Bob has no job, so his lookup returns a null Job.
        Assert.Null((await repository.GetWithNavigationPropertiesAsync(bob.Id)).Job);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // "An" matches Ann only.
        Assert.Equal(ann, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(filterText: "An")).Staff);
        Assert.Equal(ann, Assert.Single(await repository.GetListAsync(filterText: "An")));
        Assert.Equal(1, await repository.GetCountAsync(filterText: "An"));
    }

    [Fact]
    public async Task DeleteAllAsync_deletes_the_staff_its_filter_matches_and_every_staff_without_one()
    {
        var (ann, bob, _) = await AddStaffAsync();
        var repository = GetRequiredService<EfCoreStaffRepository>();
        var user = await AddAsync(new AppUser());
        // Linking Bob to a user gives the appUserId filter below a row to match.
        bob.AppUserId = user.Id;
        await DbContext.SaveChangesAsync();

        // Both the name filter and the user filter match Bob, so only he is removed.
        await repository.DeleteAllAsync(name: "Bob", appUserId: user.Id);
        // The check reads DbContext.Staffs directly rather than going through the repository.
        Assert.Equal(ann.Id, Assert.Single(DbContext.Staffs.ToList()).Id);
        // Called with no filters, it removes the remaining staff, Ann.
        await repository.DeleteAllAsync();
        Assert.Empty(DbContext.Staffs.ToList());
    }

    [Fact]
    public async Task StaffAnnualCost_repository_reads_costs_with_their_staff()
    {
        var (ann, bob, _) = await AddStaffAsync();
        var (annCost, _) = await AddCostsAsync(ann, bob);
        var repository = GetRequiredService<IStaffAnnualCostRepository>();

        Assert.Equal(ann, (await repository.GetWithNavigationPropertiesAsync(annCost.Id)).Staff);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(annCost, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(filterText: "24")).StaffAnnualCost);
        Assert.Equal(annCost, Assert.Single(await repository.GetListAsync(filterText: "24")));
        Assert.Equal(1, await repository.GetCountAsync(filterText: "24"));
    }

    [Fact]
    public async Task StaffPayStructure_repository_reads_pay_rows_with_their_staff_and_pay_structure()
    {
        var (ann, bob, _) = await AddStaffAsync();
        var (_, bobPay) = await AddPaysAsync(ann, bob);
        var repository = GetRequiredService<IStaffPayStructureRepository>();

        var found = await repository.GetWithNavigationPropertiesAsync(bobPay.Id);
        // Bob's pay row comes back with Bob and with pay structure B, its own.
        Assert.Equal((bob.Id, bobPay.PayStructureId), (found.Staff.Id, found.PayStructure.Id));
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        // A lower bound of 9.6 keeps Bob's 10.25 row and drops Ann's 9.5.
        Assert.Equal(bobPay, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(actualCostMin: 9.6m)).StaffPayStructure);
        Assert.Equal(bobPay, Assert.Single(await repository.GetListAsync(actualCostMin: 9.6m)));
        Assert.Equal(1, await repository.GetCountAsync(actualCostMin: 9.6m));
    }

    [Fact]
    public async Task Money_ranges_keep_both_ends_and_compare_as_numbers()
    {
        var (ann, bob, _) = await AddStaffAsync();
        var (annCost, bobCost) = await AddCostsAsync(ann, bob);
        var (annPay, bobPay) = await AddPaysAsync(ann, bob);
        var costs = GetRequiredService<IStaffAnnualCostRepository>();
        var pays = GetRequiredService<IStaffPayStructureRepository>();

        // Equal bounds of 9.5 keep Ann's cost, so both ends are inclusive.
        Assert.Equal(annCost, Assert.Single(await costs.GetListWithNavigationPropertiesAsync(estimatedCostMin: 9.5m, estimatedCostMax: 9.5m)).StaffAnnualCost);
        // As text, 10.25 would sort before 9.6, so keeping Bob's cost shows the comparison is
        // numeric.
        Assert.Equal(bobCost, Assert.Single(await costs.GetListAsync(estimatedCostMin: 9.6m, estimatedCostMax: 10.25m)));
        Assert.Equal(annPay, Assert.Single(await pays.GetListWithNavigationPropertiesAsync(actualCostMin: 9.5m, actualCostMax: 9.5m)).StaffPayStructure);
        // Equal bounds of 10.25 keep only Bob's pay row.
        Assert.Equal(bobPay, Assert.Single(await pays.GetListAsync(actualCostMin: 10.25m, actualCostMax: 10.25m)));
    }

    [Fact]
    public async Task Related_id_filters_keep_the_rows_of_that_row_and_blank_text_or_empty_ids_add_no_condition()
    {
        var (ann, bob, teacher) = await AddStaffAsync();
        var (annCost, _) = await AddCostsAsync(ann, bob);
        var (_, bobPay) = await AddPaysAsync(ann, bob);
        var staff = GetRequiredService<EfCoreStaffRepository>();
        var costs = GetRequiredService<IStaffAnnualCostRepository>();
        var pays = GetRequiredService<IStaffPayStructureRepository>();

        Assert.Equal(ann, Assert.Single(await staff.GetListWithNavigationPropertiesAsync(jobId: teacher.Id)).Staff);
        Assert.Equal(1, await staff.GetCountAsync(jobId: teacher.Id));
        var user = await AddAsync(new AppUser());
        // Ann gets a user only after the job checks, so the appUserId filter below must find her
        // alone.
        ann.AppUserId = user.Id;
        await DbContext.SaveChangesAsync();
        Assert.Equal(ann, Assert.Single(await staff.GetListWithNavigationPropertiesAsync(appUserId: user.Id)).Staff);
        Assert.Equal(1, await staff.GetCountAsync(appUserId: user.Id));
        Assert.Equal(annCost, Assert.Single(await costs.GetListWithNavigationPropertiesAsync(staffId: ann.Id)).StaffAnnualCost);
        Assert.Equal(bobPay, Assert.Single(await pays.GetListWithNavigationPropertiesAsync(staffId: bob.Id)).StaffPayStructure);
        // Ann's pay row is on structure A, so Bob's structure id counts one row.
        Assert.Equal(1, await pays.GetCountAsync(payStructureId: bobPay.PayStructureId));

        // Whitespace text, an empty name and Guid.Empty ids add no condition, so Ann and Bob both
        // count.
        Assert.Equal(2, await staff.GetCountAsync(filterText: " ", name: "", jobId: Guid.Empty, appUserId: Guid.Empty));
        Assert.Equal(2, (await staff.GetListAsync(filterText: " ", name: "")).Count);
        // A whitespace fiscal year code counts as blank too, so both cost rows count.
        Assert.Equal(2, await costs.GetCountAsync(fiscalYearCode: " ", staffId: Guid.Empty));
        Assert.Equal(2, await pays.GetCountAsync(staffId: Guid.Empty, payStructureId: Guid.Empty));
    }

    [Fact]
    public async Task Staff_lists_sort_by_name_when_blank_or_by_a_related_member_and_page_after_sorting()
    {
        var (ann, bob, _) = await AddStaffAsync();
        var repository = GetRequiredService<EfCoreStaffRepository>();

        // Bob has no job, so his Job.Name is NULL and comes first in ascending order, because
        // SQLite orders NULL before any value.
        Assert.Equal(new[] { bob, ann }, (await repository.GetListWithNavigationPropertiesAsync(sorting: "Job.Name")).Select(e => e.Staff));
        // Whitespace sorting falls back to name, Ann then Bob, so a page of one after skipping one
        // is Bob.
        Assert.Equal(bob, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(sorting: " ", maxResultCount: 1, skipCount: 1)).Staff);
        // With sorting left out, the plain list uses the same name order.
        Assert.Equal(bob, Assert.Single(await repository.GetListAsync(maxResultCount: 1, skipCount: 1)));
    }
}
