/*
 * EF Core migration for SchoolDbContext that adds an optional Url column to CmsComments on upgrade
 * and removes it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20230802035208_Upgraded_To_abp7.3.1")]
    public partial class Upgraded_To_abp731 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing comment rows need no value; maxLength matches nvarchar(512) so
            // the model and the column agree.
            migrationBuilder.AddColumn<string>(
                name: "Url",
                table: "CmsComments",
                type: "nvarchar(512)",
                maxLength: 512,
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, discarding any stored Url values.
            migrationBuilder.DropColumn(
                name: "Url",
                table: "CmsComments");
        }
    }
}
