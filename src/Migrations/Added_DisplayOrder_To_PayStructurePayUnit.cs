using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations;

[DbContext(typeof(SchoolDbContext))]
[Migration("20210801120000_Added_DisplayOrder_To_PayStructurePayUnit")]
public partial class Added_DisplayOrder_To_PayStructurePayUnit : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.AddColumn<int>(
            name: "DisplayOrder",
            table: "SchoolPayStructurePayUnits",
            type: "int",
            nullable: false,
            defaultValue: 0);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropColumn(
            name: "DisplayOrder",
            table: "SchoolPayStructurePayUnits");
    }
}
