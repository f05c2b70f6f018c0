using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20220715120000_Upgraded_To_abp533")]
    public partial class Upgraded_To_abp533 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The CMS kit and GDPR tables and the column that Down names belong to framework modules
            // whose tables are not mapped here, so Up does not create them.
        }

        /// <summary>
        /// Reverting this migration deletes every poll, vote and data-privacy row, so those records
        /// cannot be recovered by re-applying Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "CmsPollOptions");

            migrationBuilder.DropTable(
                name: "CmsPollUserVotes");

            migrationBuilder.DropTable(
                name: "GdprInfo");

            migrationBuilder.DropTable(
                name: "CmsPolls");

            migrationBuilder.DropTable(
                name: "GdprRequests");

            // Dropping the column discards each blog post's stored status value.
            migrationBuilder.DropColumn(
                name: "Status",
                table: "CmsBlogPosts");
        }
    }
}
