using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Zaltavan.School.Migrations
{
    public partial class Upgraded_To_abp501 : Migration
    {
        /// <summary>
        /// Reverts the upgrade. Dropping the tables and columns discards the rows and values they
        /// hold, so rolling back and forward again does not restore that data.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "CmsMenuItems");

            // The plan and request-product tables are dropped before PayPlans and
            // PayPaymentRequests, the tables their names point to.
            migrationBuilder.DropTable(
                name: "PayGatewayPlans");

            migrationBuilder.DropTable(
                name: "PayPaymentRequestProducts");

            migrationBuilder.DropTable(
                name: "SchoolEventInbox");

            migrationBuilder.DropTable(
                name: "SchoolEventOutbox");

            migrationBuilder.DropTable(
                name: "PayPlans");

            migrationBuilder.DropTable(
                name: "PayPaymentRequests");

            // These indexes must be dropped first, because they are recreated under the same
            // names.
            migrationBuilder.DropIndex(
                name: "IX_SchoolSettings_Name_ProviderName_ProviderKey",
                table: "SchoolSettings");

            migrationBuilder.DropIndex(
                name: "IX_SchoolFeatureValues_Name_ProviderName_ProviderKey",
                table: "SchoolFeatureValues");

            migrationBuilder.DropColumn(
                name: "ConcurrencyStamp",
                table: "CmsComments");

            migrationBuilder.DropColumn(
                name: "ExtraProperties",
                table: "CmsComments");

            // No unique flag is set, so duplicate Name/ProviderName/ProviderKey rows are accepted
            // again.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolSettings_Name_ProviderName_ProviderKey",
                table: "SchoolSettings",
                columns: new[] { "Name", "ProviderName", "ProviderKey" });

            migrationBuilder.CreateIndex(
                name: "IX_SchoolFeatureValues_Name_ProviderName_ProviderKey",
                table: "SchoolFeatureValues",
                columns: new[] { "Name", "ProviderName", "ProviderKey" });
        }
    }
}
