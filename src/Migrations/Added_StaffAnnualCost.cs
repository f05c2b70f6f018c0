using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations
{
    public partial class Added_StaffAnnualCost : Migration
    {
        /// <summary>
        /// Reverses this migration's schema step: removes both staff cost tables and the three
        /// salary columns it introduced, so any data held in them is lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SchoolStaffAnnualCosts");

            migrationBuilder.DropTable(
                name: "SchoolStaffPayStructures");

            // The salary columns go after the tables; SchoolSalaries itself stays.
            migrationBuilder.DropColumn(
                name: "Comment",
                table: "SchoolSalaries");

            migrationBuilder.DropColumn(
                name: "SalaryDate",
                table: "SchoolSalaries");

            migrationBuilder.DropColumn(
                name: "SerialNumber",
                table: "SchoolSalaries");

        }
    }
}
