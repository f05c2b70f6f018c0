/*
 * Creates the database tables for leave requests, leave-school records, leave state changes and
 * approver entries, with keys, two foreign keys and their indexes. Up builds each table in turn,
 * creating SchoolLeaves before SchoolLeaveChanges because the latter's foreign key points at it.
 * Down drops the same four tables, dropping SchoolLeaveChanges before SchoolLeaves so no foreign
 * key is left pointing at a removed table. The migration attribute ties this class to
 * SchoolDbContext, and its id string sets where the migration falls in the applied order.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210503182801_Added_Leave_Approval")]
    public partial class Added_Leave_Approval : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column here except TenantId, Number and Reason is non-nullable, so each
            // inserted leave row must supply begin, end and closed times, a duration, and the
            // integer-stored type, leave state and approval state.
            migrationBuilder.CreateTable(
                name: "SchoolLeaves",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Number = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    LeaveType = table.Column<int>(type: "int", nullable: false),
                    BeginTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EndTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ClosedTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Duration = table.Column<double>(type: "float", nullable: false),
                    Reason = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    LeaveState = table.Column<int>(type: "int", nullable: false),
                    ApprovalState = table.Column<int>(type: "int", nullable: false),
                    ApplicantId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // ApplicantId gets no foreign key or index here, so the database does not
                    // check that it matches any row.
                    table.PrimaryKey("PK_SchoolLeaves", x => x.Id);
                });

            // Holds leave-school records per student, with a check code of at most 32 characters
            // and reason and remark of at most 256 each.
            migrationBuilder.CreateTable(
                name: "SchoolLeaveSchools",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Number = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    LeaveSchoolType = table.Column<int>(type: "int", nullable: false),
                    CheckoutTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ApprovalState = table.Column<int>(type: "int", nullable: false),
                    Reason = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    Remark = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    CheckCode = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    StudentId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolLeaveSchools", x => x.Id);
                    // SchoolStudents is not created by this migration, so it must already exist
                    // when Up runs or this constraint fails. With Cascade, deleting a student also
                    // deletes that student's rows here.
                    table.ForeignKey(
                        name: "FK_SchoolLeaveSchools_SchoolStudents_StudentId",
                        column: x => x.StudentId,
                        principalTable: "SchoolStudents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Records leave state changes over time: each row stores a state, an integer change
            // reason and the time of the change for one leave.
            migrationBuilder.CreateTable(
                name: "SchoolLeaveChanges",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    LeaveState = table.Column<int>(type: "int", nullable: false),
                    LeaveChangeReason = table.Column<int>(type: "int", nullable: false),
                    ChangeTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LeaveId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolLeaveChanges", x => x.Id);
                    // With Cascade, deleting a leave in SchoolLeaves also deletes all its change
                    // rows, so no change row outlives its leave.
                    table.ForeignKey(
                        name: "FK_SchoolLeaveChanges_SchoolLeaves_LeaveId",
                        column: x => x.LeaveId,
                        principalTable: "SchoolLeaves",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ApprovalId and ApproverId are both required, but this migration declares no foreign
            // key or index on either column.
            migrationBuilder.CreateTable(
                name: "SchoolApprovers",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ApprovalType = table.Column<int>(type: "int", nullable: false),
                    ApprovalState = table.Column<int>(type: "int", nullable: false),
                    ApprovalComment = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ApprovalRecord = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ApprovalId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ApproverId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolApprovers", x => x.Id);
                });

            // SQL Server does not index foreign key columns by itself, so this index serves
            // lookups of a student's records and the cascade deletes from SchoolStudents.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolLeaveSchools_StudentId",
                table: "SchoolLeaveSchools",
                column: "StudentId");

            // Indexes the foreign key column so listing a leave's changes, and cascading a leave's
            // delete, need not scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolLeaveChanges_LeaveId",
                table: "SchoolLeaveChanges",
                column: "LeaveId");
        }

        /// <summary>
        /// Undoes Up by dropping the four tables; SchoolStudents and its data are not touched.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SchoolApprovers");

            // Must come before dropping SchoolLeaves, since this table's foreign key references
            // it; dropping it also removes its index on LeaveId.
            migrationBuilder.DropTable(
                name: "SchoolLeaveChanges");

            migrationBuilder.DropTable(
                name: "SchoolLeaveSchools");

            migrationBuilder.DropTable(
                name: "SchoolLeaves");
        }
    }
}
