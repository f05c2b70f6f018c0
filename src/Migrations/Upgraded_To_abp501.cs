/*
 * Moves a SQL Server schema forward and back for the School database context. Up rebuilds the
 * settings and feature-value lookup indexes as unique and adds event outbox and inbox tables keyed
 * by a Guid. Down drops those event tables along with several Cms and Pay tables and columns, then
 * restores the lookup indexes without the uniqueness rule.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20211230120011_Upgraded_To_abp501")]
    public partial class Upgraded_To_abp501 : Migration
    {
        /// <summary>
        /// An empty parameterless constructor, which leaves the migration with no state of its own.
        /// </summary>
        public Upgraded_To_abp501()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Cms*, Pay* tables and the CmsComments columns that Down names belong to framework
            // modules whose tables are not mapped here, so Up does not create them.
            migrationBuilder.DropIndex(
                name: "IX_SchoolFeatureValues_Name_ProviderName_ProviderKey",
                table: "SchoolFeatureValues");

            // Each index is dropped before it is recreated because the replacement reuses the same
            // name, and that name must be free first.
            migrationBuilder.DropIndex(
                name: "IX_SchoolSettings_Name_ProviderName_ProviderKey",
                table: "SchoolSettings");

            // Creating this index fails if stored rows already share a Name, ProviderName and
            // ProviderKey, so duplicates must be removed before Up runs. On SQL Server, NULLs
            // count as equal here, so two rows with Name "A", ProviderName "T" and a NULL
            // ProviderKey also collide.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolFeatureValues_Name_ProviderName_ProviderKey",
                table: "SchoolFeatureValues",
                columns: new[] { "Name", "ProviderName", "ProviderKey" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SchoolSettings_Name_ProviderName_ProviderKey",
                table: "SchoolSettings",
                columns: new[] { "Name", "ProviderName", "ProviderKey" },
                unique: true);

            // Both event tables hold only an Id column at this point.
            migrationBuilder.CreateTable(
                name: "SchoolEventOutbox",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // Id has no default value, so every insert must supply its own Guid, and a
                    // repeated Guid is rejected by the key.
                    table.PrimaryKey("PK_SchoolEventOutbox", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "SchoolEventInbox",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolEventInbox", x => x.Id);
                });
        }

        /// <summary>
        /// Steps run in reverse dependency order: tables are dropped first, then the unique
        /// indexes, then the CmsComments columns, and the plain indexes are recreated last.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "CmsMenuItems");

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

            // This index is recreated without unique: true, so after a rollback duplicate Name,
            // ProviderName and ProviderKey rows are accepted again.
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
