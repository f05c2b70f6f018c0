using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    public partial class Added_ClassCategory_ApprovalRecord : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key must go first: SchoolClassCategories cannot be dropped while
            // SchoolClasses still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_SchoolClasses_SchoolClassCategories_ClassCategoryId",
                table: "SchoolClasses");

            migrationBuilder.DropTable(
                name: "SchoolApprovalRecords");

            migrationBuilder.DropTable(
                name: "SchoolClassCategories");

            // The index covers ClassCategoryId, so it is removed before the column itself is
            // dropped.
            migrationBuilder.DropIndex(
                name: "IX_SchoolClasses_ClassCategoryId",
                table: "SchoolClasses");

            migrationBuilder.DropColumn(
                name: "ClassCategoryId",
                table: "SchoolClasses");
        }
    }
}
