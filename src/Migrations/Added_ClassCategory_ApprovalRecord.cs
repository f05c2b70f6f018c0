/*
 * Entity Framework Core migration that lets each school class optionally belong to a new class
 * category and adds a table of approval records linked to approvers. Up adds the nullable category
 * column and its index to SchoolClasses, creates both new tables, and adds the category foreign
 * key last, once its target table exists. Down undoes these steps in reverse order, so no
 * constraint is left pointing at a dropped table.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Zaltavan.School.EntityFrameworkCore;
using System;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210520120000_Added_ClassCategory_ApprovalRecord")]
    public partial class Added_ClassCategory_ApprovalRecord : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing class rows stay valid and start with NULL, meaning no
            // category.
            migrationBuilder.AddColumn<Guid>(
                name: "ClassCategoryId",
                table: "SchoolClasses",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_SchoolClasses_ClassCategoryId",
                table: "SchoolClasses",
                column: "ClassCategoryId");

            // Name is required and capped at 128 characters; DisplayName, Description and TenantId
            // may be NULL, and DisplayOrder must always hold a number.
            migrationBuilder.CreateTable(
                name: "SchoolClassCategories",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    DisplayName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolClassCategories", x => x.Id);
                });

            // Record and Comment are each capped at 128 characters; ApprovalId is required but
            // gets no foreign key in this migration, unlike ApproverId.
            migrationBuilder.CreateTable(
                name: "SchoolApprovalRecords",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Record = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Comment = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ApprovalId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ApproverId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolApprovalRecords", x => x.Id);
                    // SchoolApprovers must already exist for this to apply; with cascade, deleting
                    // an approver also deletes all of that approver's approval records.
                    table.ForeignKey(
                        name: "FK_SchoolApprovalRecords_SchoolApprovers_ApproverId",
                        column: x => x.ApproverId,
                        principalTable: "SchoolApprovers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_SchoolApprovalRecords_ApproverId",
                table: "SchoolApprovalRecords",
                column: "ApproverId");

            // Must run after SchoolClassCategories is created, since a foreign key needs its
            // principal table to exist.
            migrationBuilder.AddForeignKey(
                name: "FK_SchoolClasses_SchoolClassCategories_ClassCategoryId",
                table: "SchoolClasses",
                column: "ClassCategoryId",
                principalTable: "SchoolClassCategories",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first, because SchoolClassCategories cannot be dropped while SchoolClasses
            // still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_SchoolClasses_SchoolClassCategories_ClassCategoryId",
                table: "SchoolClasses");

            // Dropping the table also removes its primary key, approver foreign key and ApproverId
            // index.
            migrationBuilder.DropTable(
                name: "SchoolApprovalRecords");

            migrationBuilder.DropTable(
                name: "SchoolClassCategories");

            // The index must go before its column, as SQL Server will not drop an indexed column.
            migrationBuilder.DropIndex(
                name: "IX_SchoolClasses_ClassCategoryId",
                table: "SchoolClasses");

            // Any category assignments stored on classes are lost here.
            migrationBuilder.DropColumn(
                name: "ClassCategoryId",
                table: "SchoolClasses");
        }
    }
}
