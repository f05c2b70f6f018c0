using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    public partial class Added_ClassCategory_ApprovalRecord : Migration
    {
    }
}
