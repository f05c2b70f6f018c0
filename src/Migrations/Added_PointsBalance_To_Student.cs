/*
 * Adds a nullable integer PointsBalance column to the SchoolStudents table when applied, and drops
 * it again when the migration is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations;

[DbContext(typeof(SchoolDbContext))]
[Migration("20220806205019_Added_PointsBalance_To_Student")]
public partial class Added_PointsBalance_To_Student : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is nullable, existing student rows receive NULL rather than needing a
        // default value.
        migrationBuilder.AddColumn<int>(
            name: "PointsBalance",
            table: "SchoolStudents",
            type: "int",
            nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the column discards every stored balance, so rolling back loses that data.
        migrationBuilder.DropColumn(
            name: "PointsBalance",
            table: "SchoolStudents");
    }
}
