using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210708183331_Upgraded_To_abp_ver4.4.0-rc.2")]
    public partial class Upgraded_To_abp_ver440rc2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // CmsMenuItems belongs to the CMS kit module, whose tables are not mapped here, so Up
            // does not create it.
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops CmsMenuItems and every row in it; stored menu items are not
            // preserved.
            migrationBuilder.DropTable(
                name: "CmsMenuItems");
        }
    }
}
