using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    public partial class Upgraded_To_abp_ver440rc2 : Migration
    {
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
