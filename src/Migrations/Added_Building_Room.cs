#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210711173311_Added_Building_Room")]
    public partial class Added_Building_Room : Migration
    {
        /// <summary>
        /// Rolls back this step by dropping the three tables; any rows they hold are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Bunks go first, then rooms, then buildings, since any foreign key between them would
            // block dropping a referenced table.
            migrationBuilder.DropTable(
                name: "SchoolBunks");

            migrationBuilder.DropTable(
                name: "SchoolRooms");

            migrationBuilder.DropTable(
                name: "SchoolBuildings");
        }
    }
}
