using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20230301120000_Upgraded_To_abp703")]
    public partial class Upgraded_To_abp703 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The feature and localization tables and the CmsPages column that Down names belong to
            // framework modules whose tables are not mapped here, so Up does not create them.
        }

        /// <summary>
        /// Reverses this upgrade step: removes the four tables it adds and the home-page flag on
        /// content pages; any rows or flag values stored in them are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SchoolFeatureGroups");
            migrationBuilder.DropTable(
                name: "SchoolFeatures");
            migrationBuilder.DropTable(
                name: "SchoolLocalizationResources");
            migrationBuilder.DropTable(
                name: "SchoolLocalizationTexts");
            // Only the column goes; the CmsPages table and its other data stay.
            migrationBuilder.DropColumn(
                name: "IsHomePage",
                table: "CmsPages");
        }
    }
}
