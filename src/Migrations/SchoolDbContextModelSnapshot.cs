#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations;

[DbContext(typeof(SchoolDbContext))]
internal partial class SchoolDbContextModelSnapshot : ModelSnapshot
{
}
