using System;
using Volo.Abp.Domain.Entities;

namespace Zaltavan.School.Users;

/// <summary>
/// The application's user, mapped by SchoolDbContext onto the identity module's user table.
/// </summary>
public class AppUser : Entity<Guid>
{
}
