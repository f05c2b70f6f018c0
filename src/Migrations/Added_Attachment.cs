/*
 * Defines an Entity Framework Core schema migration for SchoolDbContext. Up creates the
 * SchoolAttachments table, and Down undoes it by dropping that same table.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Zaltavan.School.EntityFrameworkCore;
using System;

#nullable disable

namespace Zaltavan.School.Migrations;

/// <inheritdoc />
[DbContext(typeof(SchoolDbContext))]
[Migration("20210715120000_Added_Attachment")]
public partial class Added_Attachment : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Only Id, EntityType, EntityId, FileId and DisplayOrder are non-nullable, so inserts must
        // supply them. The string columns have fixed nvarchar lengths, such as 64 for EntityType
        // and 32 for Group, and longer values do not fit.
        migrationBuilder.CreateTable(
            name: "SchoolAttachments",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                Description = table.Column<string>(type: "nvarchar(512)", maxLength: 512, nullable: true),
                EntityType = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                EntityId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                Group = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                FileId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                MimeType = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                DisplayOrder = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                // Id alone forms the key. No index, unique constraint or foreign key is declared
                // here on TenantId, EntityId or FileId.
                table.PrimaryKey("PK_SchoolAttachments", x => x.Id);
            });
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the table discards every stored attachment row, and running Up again recreates
        // only an empty table.
        migrationBuilder.DropTable(
            name: "SchoolAttachments"); ;
    }
}
