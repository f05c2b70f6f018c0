#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable CA1861 // Avoid constant arrays as arguments
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    public partial class Add_Age_SchoolGrade : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SchoolAges");

            migrationBuilder.DropTable(
                name: "SchoolFileDescriptors");

            migrationBuilder.DropTable(
                name: "SchoolSchoolGrades");

            migrationBuilder.DropColumn(
                name: "AgeId",
                table: "SchoolStudents");

            migrationBuilder.DropColumn(
                name: "AttendingSchool",
                table: "SchoolStudents");

            migrationBuilder.DropColumn(
                name: "AvatarId",
                table: "SchoolStudents");

            migrationBuilder.DropColumn(
                name: "ProcessState",
                table: "SchoolStudents");

            migrationBuilder.DropColumn(
                name: "SchoolGradeId",
                table: "SchoolStudents");
        }
    }
}
