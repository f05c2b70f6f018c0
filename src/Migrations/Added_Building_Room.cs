/*
 * Adds the schema for school buildings, rooms and bunks to the database behind SchoolDbContext,
 * and removes it again on rollback. Up creates the tables parent first, because each room may
 * point at a building and each bunk must point at a room, and a foreign key can only be declared
 * once its principal table exists. Indexes on both foreign key columns follow the tables. Down
 * drops the same tables in reverse order, so no table is dropped while another still references
 * it.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210711173311_Added_Building_Room")]
    public partial class Added_Building_Room : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Buildings reference no other table, so they come first; TenantId is nullable, so a
            // row may belong to no tenant.
            migrationBuilder.CreateTable(
                name: "SchoolBuildings",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    Storey = table.Column<int>(type: "int", nullable: false),
                    Location = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    State = table.Column<int>(type: "int", nullable: false),
                    UsageType = table.Column<int>(type: "int", nullable: false),
                    OUId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolBuildings", x => x.Id);
                });

            // A room name is limited to 64 characters, against 128 for a building. BuildingId is
            // nullable, so a room can exist without being assigned to any building.
            migrationBuilder.CreateTable(
                name: "SchoolRooms",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    Floor = table.Column<int>(type: "int", nullable: false),
                    Capacity = table.Column<int>(type: "int", nullable: false),
                    State = table.Column<int>(type: "int", nullable: false),
                    UsageType = table.Column<int>(type: "int", nullable: false),
                    OUId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    BuildingId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolRooms", x => x.Id);
                    // No onDelete is given, so the library default of no action applies: the
                    // database refuses to delete a building while any room still references it,
                    // rather than removing or unlinking those rooms.
                    table.ForeignKey(
                        name: "FK_SchoolRooms_SchoolBuildings_BuildingId",
                        column: x => x.BuildingId,
                        principalTable: "SchoolBuildings",
                        principalColumn: "Id");
                });

            // Unlike BuildingId on rooms, RoomId is not nullable, so every bunk must belong to an
            // existing room. CheckinTime and CheckoutTime are non-nullable too, so each row must
            // carry both values.
            migrationBuilder.CreateTable(
                name: "SchoolBunks",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Number = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    Name = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    UserId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StudentId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StaffId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    State = table.Column<int>(type: "int", nullable: false),
                    CheckinTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CheckoutTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    RoomId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolBunks", x => x.Id);
                    // Cascade means deleting a room also deletes all of its bunks.
                    table.ForeignKey(
                        name: "FK_SchoolBunks_SchoolRooms_RoomId",
                        column: x => x.RoomId,
                        principalTable: "SchoolRooms",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Indexes on the two foreign key columns help lookups of a building's rooms or a
            // room's bunks avoid scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolRooms_BuildingId",
                table: "SchoolRooms",
                column: "BuildingId");

            migrationBuilder.CreateIndex(
                name: "IX_SchoolBunks_RoomId",
                table: "SchoolBunks",
                column: "RoomId");
        }

        /// <summary>
        /// Reverts Up for rollback, and any data held in the three tables is lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Bunks go first because they reference rooms; dropping SchoolRooms earlier would fail
            // while FK_SchoolBunks_SchoolRooms_RoomId still exists.
            migrationBuilder.DropTable(
                name: "SchoolBunks");

            migrationBuilder.DropTable(
                name: "SchoolRooms");

            // Buildings go last, once no remaining table references them.
            migrationBuilder.DropTable(
                name: "SchoolBuildings");
        }
    }
}
