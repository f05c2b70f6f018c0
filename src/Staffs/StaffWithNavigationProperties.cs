using Zaltavan.School.Users;

namespace Zaltavan.School.Staffs;

/// <summary>
/// Bundles a Staff with its Job and AppUser for combined query results.
/// </summary>
public class StaffWithNavigationProperties
{
    public Staff Staff { get; set; }

    public Job Job { get; set; }

    public AppUser AppUser { get; set; }
}
