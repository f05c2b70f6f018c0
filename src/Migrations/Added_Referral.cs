/*
 * EF Core migration that adds and removes the SchoolReferrals table using SQL Server column types.
 * Up creates the table with only a primary key and no foreign keys or indexes, and Down drops it,
 * so the two methods exactly reverse each other.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Zaltavan.School.Migrations
{
    public partial class Added_Referral : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // TenantId, ReferralName and StudentId allow NULL, while ReferrerId and AppUserId are
            // required. BasicAmount as decimal(18,4) holds up to 14 integer digits and 4
            // fractional digits, and Proportion and Point are floating point.
            migrationBuilder.CreateTable(
                name: "SchoolReferrals",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    KeyResult = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    ProgressInitialValue = table.Column<int>(type: "int", nullable: false),
                    ProgressCurrentValue = table.Column<int>(type: "int", nullable: false),
                    ProgressTargetValue = table.Column<int>(type: "int", nullable: false),
                    ProgressState = table.Column<int>(type: "int", nullable: false),
                    Proportion = table.Column<double>(type: "float", nullable: false),
                    Point = table.Column<double>(type: "float", nullable: false),
                    BasicAmount = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    ReferrerId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ReferralName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    StudentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    AppUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreationTime = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // The key covers Id alone, and Id has no database default, so each inserted
                    // row must supply its own Guid.
                    table.PrimaryKey("PK_SchoolReferrals", x => x.Id);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes every row in it.
            migrationBuilder.DropTable(
                name: "SchoolReferrals");
        }
    }
}
