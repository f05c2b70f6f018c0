using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    public partial class Upgraded_To_abp_v430rc1 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {

        }
    }
}
