/*
 * Entity Framework Core migration that adds a required boolean NotIncludedInTotal column to the
 * SchoolPayStructurePayUnits table in Up and removes it in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210908155811_Add_NotIncludedInTotal_To_PayStructurePayUnit")]
    public partial class Add_NotIncludedInTotal_To_PayStructurePayUnit : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of false fills every existing row when
            // the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "NotIncludedInTotal",
                table: "SchoolPayStructurePayUnits",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it, so they are not restored if Up
            // runs again.
            migrationBuilder.DropColumn(
                name: "NotIncludedInTotal",
                table: "SchoolPayStructurePayUnits");
        }
    }
}
