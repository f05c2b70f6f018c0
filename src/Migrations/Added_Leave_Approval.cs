using Microsoft.EntityFrameworkCore.Migrations;

namespace Zaltavan.School.Migrations
{
    public partial class Added_Leave_Approval : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Undoes this migration by dropping its four tables; the child tables are dropped before
        /// SchoolLeaves so no foreign key still references it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SchoolApprovers");

            migrationBuilder.DropTable(
                name: "SchoolLeaveChanges");

            migrationBuilder.DropTable(
                name: "SchoolLeaveSchools");

            // Dropped last because the approver, change and school tables depend on it.
            migrationBuilder.DropTable(
                name: "SchoolLeaves");
        }
    }
}
