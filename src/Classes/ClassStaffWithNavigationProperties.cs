/*
 * Bundles a class-staff link with its Class and Staff in one query result.
 */
using Zaltavan.School.Staffs;

namespace Zaltavan.School.Classes;

public class ClassStaffWithNavigationProperties
{
    public ClassStaff ClassStaff { get; set; }

    public Class Class { get; set; }

    public Staff Staff { get; set; }
}
