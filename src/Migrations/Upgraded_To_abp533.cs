using Microsoft.EntityFrameworkCore.Migrations;

namespace Zaltavan.School.Migrations
{
    public partial class Upgraded_To_abp533 : Migration
    {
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
