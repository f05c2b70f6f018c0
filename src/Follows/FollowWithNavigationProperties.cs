/*
 * Result shape of IFollowRepository's navigation queries: a Follow plus the rows its four id
 * fields point at.
 */
using Zaltavan.School.Students;
using Zaltavan.School.Users;

namespace Zaltavan.School.Follows;

public class FollowWithNavigationProperties
{
    public Follow Follow { get; set; }

    public FollowUpWay FollowUpWay { get; set; }

    public FollowStatus FollowStatus { get; set; }

    public Student Student { get; set; }

    public AppUser AppUser { get; set; }
}
