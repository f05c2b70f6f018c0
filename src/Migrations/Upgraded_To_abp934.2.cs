using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(EntityFrameworkCore.SchoolDbContext))]
    [Migration("20250927102607_Upgraded_To_abp9.3.4")]
    public partial class Upgraded_To_abp934 : Migration
    {
    }
}
