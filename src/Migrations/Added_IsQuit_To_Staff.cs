/*
 * Adds a required boolean IsQuit column to SchoolStaffs for SchoolDbContext, then indexes JobId
 * and ties it to SchoolJobs.Id by a foreign key. Down undoes these steps in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20250123175259_Added_IsQuit_To_Staff")]
    public partial class Added_IsQuit_To_Staff : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing staff rows get false, which lets a non-null column be added to a table that
            // already has data.
            migrationBuilder.AddColumn<bool>(
                 name: "IsQuit",
                 table: "SchoolStaffs",
                 type: "bit",
                 nullable: false,
                 defaultValue: false);

            migrationBuilder.CreateIndex(
                name: "IX_SchoolStaffs_JobId",
                table: "SchoolStaffs",
                column: "JobId");

            // With SetNull, deleting a SchoolJobs row sets JobId to null on its staff rows instead
            // of deleting those rows.
            migrationBuilder.AddForeignKey(
                name: "FK_SchoolStaffs_SchoolJobs_JobId",
                table: "SchoolStaffs",
                column: "JobId",
                principalTable: "SchoolJobs",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first, since it may rely on the JobId index dropped next.
            migrationBuilder.DropForeignKey(
                name: "FK_SchoolStaffs_SchoolJobs_JobId",
                table: "SchoolStaffs");

            migrationBuilder.DropIndex(
                name: "IX_SchoolStaffs_JobId",
                table: "SchoolStaffs");

            // The column is dropped last, and its IsQuit values are lost.
            migrationBuilder.DropColumn(
                name: "IsQuit",
                table: "SchoolStaffs");
        }
    }
}
