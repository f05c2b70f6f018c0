/*
 * Adds a nullable GUID column, PayStructurePayUnitId, to the SchoolPayItems table when applied,
 * and drops it again when rolled back; the attributes bind this step to SchoolDbContext's
 * migration history.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20241024021027_Add_PayStructurePayUnitId_To_PayItem")]
    public partial class Add_PayStructurePayUnitId_To_PayItem : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows receive NULL and no default value is needed.
            migrationBuilder.AddColumn<Guid>(
                name: "PayStructurePayUnitId",
                table: "SchoolPayItems",
                type: "uniqueidentifier",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up; any values stored in the column are lost.
            migrationBuilder.DropColumn(
                name: "PayStructurePayUnitId",
                table: "SchoolPayItems");
        }
    }
}
