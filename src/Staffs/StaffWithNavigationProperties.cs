using Zaltavan.School.Users;

namespace Zaltavan.School.Staffs;

public class StaffWithNavigationProperties
{
    public Staff Staff { get; set; }

    public Job Job { get; set; }

    // Read by the appUserId filter only; no projection sets it.
    public AppUser AppUser { get; set; }
}
