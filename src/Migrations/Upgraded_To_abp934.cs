/*
 * An EF Core schema migration for SchoolDbContext. Up adds two optional text columns and an index
 * on FileManFiles.ParentId, and Down removes exactly those three changes.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20250927102607_Upgraded_To_abp9.3.4")]
    public partial class Upgraded_To_abp934 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both new columns are nullable, so existing rows receive NULL and no default value is
            // needed. The nvarchar length matches maxLength.
            migrationBuilder.AddColumn<string>(
                name: "ApplicationName",
                table: "SchoolBackgroundJobs",
                type: "nvarchar(96)",
                maxLength: 96,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RequiredPermissionName",
                table: "CmsMenuItems",
                type: "nvarchar(128)",
                maxLength: 128,
                nullable: true);

            // Creates a non-unique index on ParentId, so rows sharing a ParentId remain allowed.
            migrationBuilder.CreateIndex(
                name: "IX_FileManFiles_ParentId",
                table: "FileManFiles",
                column: "ParentId");
        }

        /// <summary>
        /// Runs in the reverse order of Up, dropping the index first. Dropping the columns
        /// permanently discards any values stored in them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_FileManFiles_ParentId",
                table: "FileManFiles");

            migrationBuilder.DropColumn(
                name: "ApplicationName",
                table: "SchoolBackgroundJobs");

            migrationBuilder.DropColumn(
                name: "RequiredPermissionName",
                table: "CmsMenuItems");
        }
    }
}
