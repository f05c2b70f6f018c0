#pragma warning disable format

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations
{
    public partial class Initial_School
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SchoolClassStaffs");

            migrationBuilder.DropTable(
                name: "SchoolComments");

            migrationBuilder.DropTable(
                name: "SchoolContactPersons");

            migrationBuilder.DropTable(
                name: "SchoolContactWays");

            migrationBuilder.DropTable(
                name: "SchoolFollowStatuses");

            migrationBuilder.DropTable(
                name: "SchoolFollowUpWays");

            migrationBuilder.DropTable(
                name: "SchoolGrades");

            migrationBuilder.DropTable(
                name: "SchoolJobs");

            migrationBuilder.DropTable(
                name: "SchoolPayItems");

            migrationBuilder.DropTable(
                name: "SchoolPayStructurePayUnits");

            migrationBuilder.DropTable(
                name: "SchoolRewardPointsHistories");

            migrationBuilder.DropTable(
                name: "SchoolSchoolUnits");

            migrationBuilder.DropTable(
                name: "SchoolStudentClasses");

            migrationBuilder.DropTable(
                name: "SchoolStudentClassHistories");

            migrationBuilder.DropTable(
                name: "SchoolTermMeasureUnits");

            migrationBuilder.DropTable(
                name: "SchoolTerms");

            migrationBuilder.DropTable(
                name: "SchoolStaffs");

            migrationBuilder.DropTable(
                name: "SchoolFollows");

            migrationBuilder.DropTable(
                name: "SchoolSalaries");

            migrationBuilder.DropTable(
                name: "SchoolPayStructures");

            migrationBuilder.DropTable(
                name: "SchoolPayUnits");

            migrationBuilder.DropTable(
                name: "SchoolClasses");

            migrationBuilder.DropTable(
                name: "SchoolStudents");

            migrationBuilder.DropTable(
                name: "SchoolPayUnitCategories");
        }
    }
}
