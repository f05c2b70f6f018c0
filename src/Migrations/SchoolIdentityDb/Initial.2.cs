using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations.SchoolIdentityDb
{
    [DbContext(typeof(SchoolIdentityDbContext))]
    [Migration("20210201171557_Initial")]
    public partial class Initial : Migration
    {
    }
}
