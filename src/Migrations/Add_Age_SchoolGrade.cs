using System;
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
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20241102152516_Add_Age_SchoolGrade")]
    public partial class Add_Age_SchoolGrade : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable and without a foreign key or index, so existing students need no value and
            // nothing blocks deleting the referenced row.
            migrationBuilder.AddColumn<Guid>(
                name: "SchoolGradeId",
                table: "SchoolStudents",
                type: "uniqueidentifier",
                nullable: true);

            // A NOT NULL column added to a table that may already hold rows needs a default.
            // Existing students get 0.
            migrationBuilder.AddColumn<int>(
                name: "ProcessState",
                table: "SchoolStudents",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Also NOT NULL, so existing rows receive the default given here instead of making the
            // ALTER fail.
            migrationBuilder.AddColumn<Guid>(
                name: "AvatarId",
                table: "SchoolStudents",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // Optional text, capped at 128 characters.
            migrationBuilder.AddColumn<string>(
                name: "AttendingSchool",
                table: "SchoolStudents",
                type: "nvarchar(128)",
                maxLength: 128,
                nullable: true);

            // Like SchoolGradeId, this column is nullable and has no foreign key or index.
            migrationBuilder.AddColumn<Guid>(
                name: "AgeId",
                table: "SchoolStudents",
                type: "uniqueidentifier",
                nullable: true);

            // Name is required. Stage and Group are optional, and ProcessSequence is a required
            // int.
            migrationBuilder.CreateTable(
                name: "SchoolSchoolGrades",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    Stage = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Group = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ProcessSequence = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolSchoolGrades", x => x.Id);
                });

            // Unlike the other tables created here, this one has no TenantId column.
            migrationBuilder.CreateTable(
                name: "SchoolFileDescriptors",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MimeType = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolFileDescriptors", x => x.Id);
                });

            // Name and Value are both required for every row.
            migrationBuilder.CreateTable(
                name: "SchoolAges",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Value = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolAges", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables are dropped first and columns after, the reverse of Up. No foreign keys tie
            // them together. Rolling back discards the data in all of them.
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
