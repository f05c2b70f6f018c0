using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Zaltavan.School.Migrations;

/// <inheritdoc />
public partial class Added_Attachment : Migration
{
    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolls back this migration by dropping the attachments table, deleting every stored
        // attachment row.
        migrationBuilder.DropTable(
            name: "SchoolAttachments"); ;
    }
}
