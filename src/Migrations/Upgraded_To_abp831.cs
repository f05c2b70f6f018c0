using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations;

/// <inheritdoc />
[DbContext(typeof(SchoolDbContext))]
[Migration("20240915120000_Upgraded_To_abp831")]
public partial class Upgraded_To_abp831 : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The CMS kit tables and columns that Down names belong to a framework module whose tables
        // are not mapped here, so Up does not create them.
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping these tables deletes their rows; rolling back loses any FAQ and user-marked
        // data with no way to restore it here.
        migrationBuilder.DropTable(
            name: "CmsFaqQuestions");

        migrationBuilder.DropTable(
            name: "CmsFaqSections");

        migrationBuilder.DropTable(
            name: "CmsUserMarkedItems");

        // Dropping the columns discards each row's stored regex and approval flags.
        migrationBuilder.DropColumn(
            name: "IsRegex",
            table: "CmsShortenedUrls");

        migrationBuilder.DropColumn(
            name: "IsApproved",
            table: "CmsComments");
    }
}
