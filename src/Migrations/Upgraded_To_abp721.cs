/*
 * Entity Framework Core migration that makes the SchoolLanguages CultureName index non-unique and
 * adds a required integer EntityVersion column to CmsPages and CmsBlogPosts. Down reverses both
 * changes.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20230514031617_Upgraded_To_abp7.2.1")]
    public partial class Upgraded_To_abp721 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Uniqueness can't be altered in place, so the index is dropped and recreated under
            // the same name, and the drop must run first.
            migrationBuilder.DropIndex(
                name: "IX_SchoolLanguages_CultureName",
                table: "SchoolLanguages");

            // The default of 0 fills existing rows so the non-nullable column can be added to a
            // populated table.
            migrationBuilder.AddColumn<int>(
                name: "EntityVersion",
                table: "CmsPages",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "EntityVersion",
                table: "CmsBlogPosts",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // It is recreated without unique, so several rows may now share a CultureName.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolLanguages_CultureName",
                table: "SchoolLanguages",
                column: "CultureName");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_SchoolLanguages_CultureName",
                table: "SchoolLanguages");

            migrationBuilder.DropColumn(
                name: "EntityVersion",
                table: "CmsPages");

            migrationBuilder.DropColumn(
                name: "EntityVersion",
                table: "CmsBlogPosts");

            // Restoring uniqueness fails if duplicate CultureName values were stored while the
            // index was non-unique.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolLanguages_CultureName",
                table: "SchoolLanguages",
                column: "CultureName",
                unique: true);
        }
    }
}
