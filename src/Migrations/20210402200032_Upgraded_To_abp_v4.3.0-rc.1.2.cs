using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210402200032_Upgraded_To_abp_v4.3.0-rc.1")]
    public partial class Upgraded_To_abp_v430rc1 : Migration
    {
    }
}
