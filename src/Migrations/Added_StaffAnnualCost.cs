/*
 * Extends the school schema for salary bookkeeping and per-staff cost tracking. Up adds three
 * columns to SchoolSalaries, creates one table linking staff to pay structures and another holding
 * one cost summary per staff member and fiscal year, then indexes each foreign key column. Down
 * drops the two tables and then removes the three columns, so data in any of them is lost on
 * rollback. Both methods use the SQL Server column types given here.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20220217092009_Added_StaffAnnualCost")]
    public partial class Added_StaffAnnualCost : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing salary rows get NULL here and the column needs no default.
            migrationBuilder.AddColumn<string>(
                name: "SerialNumber",
                table: "SchoolSalaries",
                type: "nvarchar(64)",
                maxLength: 64,
                nullable: true);

            // Existing rows must get a value because the column is non-nullable; they receive
            // 0001-01-01 00:00, which datetime2 can hold.
            migrationBuilder.AddColumn<DateTime>(
                name: "SalaryDate",
                table: "SchoolSalaries",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // Nullable with a 256-character limit; existing rows start as NULL.
            migrationBuilder.AddColumn<string>(
                name: "Comment",
                table: "SchoolSalaries",
                type: "nvarchar(256)",
                maxLength: 256,
                nullable: true);

            // Each row ties one staff member to one pay structure over a BeginDate to EndDate
            // span, with estimated, actual and current cost amounts. decimal(18,4) allows 14
            // integer digits and 4 decimals, for example 12345.6789.
            migrationBuilder.CreateTable(
                name: "SchoolStaffPayStructures",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    BeginDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EndDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EstimatedCost = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    IsPaid = table.Column<bool>(type: "bit", nullable: false),
                    PaidTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    SalaryDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ActualCost = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    CurrentCost = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    LockCurrentCost = table.Column<bool>(type: "bit", nullable: false),
                    StaffId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    PayStructureId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // Id is a client-supplied Guid; there is no identity column, so inserts must
                    // provide it.
                    table.PrimaryKey("PK_SchoolStaffPayStructures", x => x.Id);
                    // No onDelete is passed, so EF Core uses NoAction: deleting a pay structure
                    // that still has rows here is rejected by the database.
                    table.ForeignKey(
                        name: "FK_SchoolStaffPayStructures_SchoolPayStructures_PayStructureId",
                        column: x => x.PayStructureId,
                        principalTable: "SchoolPayStructures",
                        principalColumn: "Id");
                    // Also NoAction, which differs from the annual cost table below: a staff
                    // member with rows here can't be deleted until these rows are removed.
                    table.ForeignKey(
                        name: "FK_SchoolStaffPayStructures_SchoolStaffs_StaffId",
                        column: x => x.StaffId,
                        principalTable: "SchoolStaffs",
                        principalColumn: "Id");
                });

            // Stores cost totals per staff member for one fiscal year. The fiscal year's name and
            // code are copied into this table, and FiscalYearId has no foreign key constraint.
            migrationBuilder.CreateTable(
                name: "SchoolStaffAnnualCosts",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    FiscalYearId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FiscalYearName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    FiscalYearCode = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    EstimatedCost = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    ActualCost = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    CurrentCost = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    CalendarYear = table.Column<int>(type: "int", nullable: false),
                    StartDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EndDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    StaffId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolStaffAnnualCosts", x => x.Id);
                    // Cascade: deleting a staff member also deletes their annual cost rows,
                    // whereas their pay structure rows block the delete.
                    table.ForeignKey(
                        name: "FK_SchoolStaffAnnualCosts_SchoolStaffs_StaffId",
                        column: x => x.StaffId,
                        principalTable: "SchoolStaffs",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQL Server doesn't index foreign key columns on its own; these indexes speed joins
            // and the reference checks run when a parent row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolStaffPayStructures_PayStructureId",
                table: "SchoolStaffPayStructures",
                column: "PayStructureId");

            migrationBuilder.CreateIndex(
                name: "IX_SchoolStaffPayStructures_StaffId",
                table: "SchoolStaffPayStructures",
                column: "StaffId");

            migrationBuilder.CreateIndex(
                name: "IX_SchoolStaffAnnualCosts_StaffId",
                table: "SchoolStaffAnnualCosts",
                column: "StaffId");
        }

        /// <summary>
        /// Undoes Up. Any data in the new tables and columns is discarded.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The two new tables don't reference each other, so dropping them in either order
            // works.
            migrationBuilder.DropTable(
                name: "SchoolStaffAnnualCosts");

            migrationBuilder.DropTable(
                name: "SchoolStaffPayStructures");

            // Existing salary rows keep their other columns, but the serial numbers, salary dates
            // and comments are deleted.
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
