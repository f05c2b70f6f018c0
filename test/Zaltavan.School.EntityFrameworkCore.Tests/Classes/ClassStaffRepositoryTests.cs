/*
 * Seeds classes, staff and class-staff links through the shared test base, then checks how
 * IClassStaffRepository filters, joins, sorts and pages them. The single-item query returns the
 * link bundled with its class and staff, or null for an unknown id. The list and count queries
 * take the same filters, and GetListWithNavigationPropertiesAsync can also sort on the joined
 * names. Each test seeds its own rows, so every count covers only the rows that test added.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.Staffs;

namespace Zaltavan.School.Classes;

public class ClassStaffRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Class_staff_queries_answer_a_filter_with_class_and_staff()
    {
        var @class = await AddAsync(new Class { Name = "A1" });
        var staff = await AddAsync(new Staff { Name = "Kim" });
        var adviser = await AddAsync(new ClassStaff { ClassId = @class.Id, StaffId = staff.Id, DisplayOrder = 1 });
        // The same class and staff are linked twice, differing only in DisplayOrder, so the 1-to-1
        // range below has to tell the two links apart by that value alone.
        await AddAsync(new ClassStaff { ClassId = @class.Id, StaffId = staff.Id, DisplayOrder = 2 });
        var repository = GetRequiredService<IClassStaffRepository>();

        var found = await repository.GetWithNavigationPropertiesAsync(adviser.Id);
        Assert.Equal((adviser.Id, "A1", "Kim"), (found.ClassStaff.Id, found.Class.Name, found.Staff.Name));
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));

        Assert.Equal(adviser.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(displayOrderMin: 1, displayOrderMax: 1)).ClassStaff.Id);
        Assert.Equal(adviser.Id, Assert.Single(await repository.GetListAsync(displayOrderMin: 1, displayOrderMax: 1)).Id);
        Assert.Equal(1, await repository.GetCountAsync(displayOrderMin: 1, displayOrderMax: 1));
    }

    [Fact]
    public async Task Class_staff_list_narrows_by_class_and_staff_and_sorts_through_them_before_paging()
    {
        var a1 = await AddAsync(new Class { Name = "A1" });
        var b1 = await AddAsync(new Class { Name = "B1" });
        var kim = await AddAsync(new Staff { Name = "Kim" });
        var lee = await AddAsync(new Staff { Name = "Lee" });
        await AddAsync(new ClassStaff { ClassId = a1.Id, StaffId = kim.Id, Description = "a1 kim", DisplayOrder = 3 });
        await AddAsync(new ClassStaff { ClassId = a1.Id, StaffId = lee.Id, Description = "a1 lee", DisplayOrder = 2 });
        await AddAsync(new ClassStaff { ClassId = b1.Id, StaffId = lee.Id, Description = "b1 lee", DisplayOrder = 1 });
        var repository = GetRequiredService<IClassStaffRepository>();

        Assert.Equal(2, await repository.GetCountAsync(classId: a1.Id));
        Assert.Equal(2, await repository.GetCountAsync(staffId: lee.Id));
        Assert.Equal("a1 lee", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(classId: a1.Id, staffId: lee.Id)).ClassStaff.Description);
        // Guid.Empty for either id counts as no filter, so all three links are counted.
        Assert.Equal(3, await repository.GetCountAsync(classId: Guid.Empty, staffId: Guid.Empty));
        // Class name then staff name, both descending, gives b1 lee, a1 lee, a1 kim; skipping one
        // and taking one leaves a1 lee, which shows that sorting happens before paging.
        var page = await repository.GetListWithNavigationPropertiesAsync(sorting: "Class.Name desc, Staff.Name desc", skipCount: 1, maxResultCount: 1);
        Assert.Equal("a1 lee", Assert.Single(page).ClassStaff.Description);
        // DisplayOrder ascending gives b1 lee, a1 lee, a1 kim, and skipping the first leaves the
        // last two.
        Assert.Equal(new[] { "a1 lee", "a1 kim" }, (await repository.GetListAsync(sorting: "DisplayOrder", skipCount: 1)).Select(e => e.Description));
    }
}
