/*
 * EF Core migration that adds settlement and category support for referrals to the school
 * database. Up adds three columns to the existing SchoolReferrals table and creates three tables:
 * settlements, notes that belong to a settlement, and referral categories. It then indexes the
 * notes' foreign key. Down undoes all of this in reverse dependency order, so the schema returns
 * to its prior shape and any data in the new columns and tables is lost.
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
    [Migration("20210326181717_Added_ReferralSettlement")]
    public partial class Added_ReferralSettlement : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Adding a NOT NULL column to a table that may already hold rows needs a default;
            // defaultValue 0 fills every existing referral, and without it the ALTER would fail on
            // a non-empty table.
            migrationBuilder.AddColumn<int>(
                name: "SettlementState",
                table: "SchoolReferrals",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Same pattern as SettlementState: existing referrals all receive ReferralType 0.
            migrationBuilder.AddColumn<int>(
                name: "ReferralType",
                table: "SchoolReferrals",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Nullable, so existing referrals simply get null here and no default value is
            // required.
            migrationBuilder.AddColumn<Guid>(
                name: "ReferralCategoryId",
                table: "SchoolReferrals",
                type: "uniqueidentifier",
                nullable: true);

            // decimal(18,4) keeps 4 digits after the point and 14 before it, so amounts up to
            // 99,999,999,999,999.9999 fit. A larger value cannot be stored.
            migrationBuilder.CreateTable(
                name: "SchoolReferralSettlements",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    SettlementNumber = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    SettlementAmount = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    RefundedAmount = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    PaymentState = table.Column<int>(type: "int", nullable: false),
                    PaymentMethodId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    PaidTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ReferralId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolReferralSettlements", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "SchoolReferralSettlementNotes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Note = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    ReferralSettlementId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolReferralSettlementNotes", x => x.Id);
                    // Cascade delete means removing a settlement row also removes every note that
                    // points at it, so notes cannot outlive their settlement.
                    table.ForeignKey(
                        name: "FK_SchoolReferralSettlementNotes_SchoolReferralSettlements_ReferralSettlementId",
                        column: x => x.ReferralSettlementId,
                        principalTable: "SchoolReferralSettlements",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Categories are created independently of the other two tables; ReferralType here is
            // an int column like the one just added to SchoolReferrals.
            migrationBuilder.CreateTable(
                name: "SchoolReferralCategories",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Alias = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    DisplayName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Code = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    ReferralType = table.Column<int>(type: "int", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolReferralCategories", x => x.Id);
                });

            // Index on the notes' foreign key speeds up fetching a settlement's notes and the
            // lookups done during cascade deletes.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolReferralSettlementNotes_ReferralSettlementId",
                table: "SchoolReferralSettlementNotes",
                column: "ReferralSettlementId");
        }

        /// <summary>
        /// Reverts Up; the steps run in reverse dependency order so no drop is blocked by a
        /// constraint that still exists.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SchoolReferralCategories");

            // Notes must be dropped before settlements because their foreign key references
            // SchoolReferralSettlements; swapping these two calls would make the settlements drop
            // fail.
            migrationBuilder.DropTable(
                name: "SchoolReferralSettlementNotes");

            migrationBuilder.DropTable(
                name: "SchoolReferralSettlements");

            // The columns on SchoolReferrals are removed last, discarding their stored values for
            // every referral.
            migrationBuilder.DropColumn(
                name: "ReferralCategoryId",
                table: "SchoolReferrals");

            migrationBuilder.DropColumn(
                name: "ReferralType",
                table: "SchoolReferrals");

            migrationBuilder.DropColumn(
                name: "SettlementState",
                table: "SchoolReferrals");
        }
    }
}
