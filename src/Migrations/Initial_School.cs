/*
 * Creates the school schema in one step: twenty-four tables, each with a Guid Id primary key, a
 * nullable TenantId column and a name that starts with School. Every principal table is created
 * before any table whose foreign key points at it, and once all tables exist an index is added on
 * each of the twelve foreign key columns. Many relationship ids, such as StudentId on
 * SchoolFollows or GradeId on SchoolStudents, are plain uniqueidentifier columns that this
 * migration ties to no constraint. Every decimal column is decimal(18,4), enum-like values are
 * int, and all text is nvarchar, with the character limits given per column.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210201171600_Initial_School")]
    public partial class Initial_School : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Created first because SchoolPayUnits, created below, holds a foreign key to it. Name
            // is the only required text column and is capped at 128 characters; DisplayName and
            // Description may be null.
            migrationBuilder.CreateTable(
                name: "SchoolPayUnitCategories",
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
                    // Every table here gets the same key: a single-column primary key on Id, named
                    // PK_ followed by the table name.
                    table.PrimaryKey("PK_SchoolPayUnitCategories", x => x.Id);
                });

            // Principal for the class-link, class-history and contact-person tables below. Its
            // reference ids for term, grade, class, contact way, school unit and user are nullable
            // and unconstrained. BunkId and DormitoryRoomId are non-null yet point at no table, so
            // every row must carry some Guid in them. CheckInDate, CheckOutDate and Birthday are
            // non-null datetime2, so a row needs a value in all three when it is inserted.
            migrationBuilder.CreateTable(
                name: "SchoolStudents",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Surname = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    SerialNumber = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    PhoneNumber = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    IDNumber = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Gender = table.Column<int>(type: "int", nullable: false),
                    CheckInDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CheckOutDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    State = table.Column<int>(type: "int", nullable: false),
                    Nationality = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    RegisteredResidence = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Remark = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    Birthday = table.Column<DateTime>(type: "datetime2", nullable: false),
                    BunkId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    DormitoryRoomId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ProfessionalCourseAppraisal = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    LiteracyCourseAppraisal = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    FullName = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    TermId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    GradeId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ClassId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ContactWayId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    SchoolUnitId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    AppUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolStudents", x => x.Id);
                });

            // Created before the three tables that reference it through ClassId:
            // SchoolStudentClassHistories, SchoolStudentClasses and SchoolClassStaffs. All three
            // keys cascade, so removing a class row also removes its dependent rows in those
            // tables.
            migrationBuilder.CreateTable(
                name: "SchoolClasses",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Code = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    DisplayName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolClasses", x => x.Id);
                });

            // Alias and DisplayName are nvarchar(max) rather than a bounded length like most text
            // here, so they have no length cap. PayUnitCategoryId is nullable, so a pay unit can
            // exist without a category.
            migrationBuilder.CreateTable(
                name: "SchoolPayUnits",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Alias = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DisplayName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PayUnitType = table.Column<int>(type: "int", nullable: false),
                    PayUnitCategoryId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolPayUnits", x => x.Id);
                    // No onDelete is passed, so the migration builder's default of no action
                    // applies: deleting a category that still has pay units fails in the database
                    // instead of removing the pay units or clearing their column.
                    table.ForeignKey(
                        name: "FK_SchoolPayUnits_SchoolPayUnitCategories_PayUnitCategoryId",
                        column: x => x.PayUnitCategoryId,
                        principalTable: "SchoolPayUnitCategories",
                        principalColumn: "Id");
                });

            // Principal for SchoolPayStructurePayUnits, where deleting a structure cascades to its
            // link rows. Its own rows carry no foreign keys.
            migrationBuilder.CreateTable(
                name: "SchoolPayStructures",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    DisplayName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Alias = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolPayStructures", x => x.Id);
                });

            // Principal for SchoolPayItems. Each amount and day count is decimal(18,4), so it
            // holds up to fourteen digits before the point and four after, for example 12345.6789.
            // PaymentMethodId is required but references no table here, while StaffId and
            // PayStructureId are nullable and also unconstrained.
            migrationBuilder.CreateTable(
                name: "SchoolSalaries",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    DisplayName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Date = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    SalaryBeforeTax = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    IndividualIncomeTax = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    OtherDeducted = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    ActualPaid = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    PaymentMethodId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AttendanceDueDays = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    AttendanceDays = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    PositionAttendanceDueDays = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    PositionAttendanceDays = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    PlannedCost = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    StaffId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    PayStructureId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolSalaries", x => x.Id);
                });

            // Backs the Follow entity and is principal for SchoolComments. Record is required up
            // to 256 characters, and both time columns are non-null. SourceType and RecordType are
            // int, the storage EF Core uses for enums by default; under the shown enums, Referral
            // is 2 and Image is 2. FollowUpWayId, FollowStatusId, StudentId and AppUserId get no
            // foreign keys, so the database does not check them against their lookup tables.
            migrationBuilder.CreateTable(
                name: "SchoolFollows",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Record = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    FollowUpTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    NextFollowUpTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Source = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    SourceType = table.Column<int>(type: "int", nullable: false),
                    RecordType = table.Column<int>(type: "int", nullable: false),
                    FollowUpWayId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    FollowStatusId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    StudentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    AppUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolFollows", x => x.Id);
                });

            // Principal for SchoolClassStaffs through a cascading StaffId. Its text limits are
            // tighter than those in SchoolStudents: PhoneNumber 16 instead of 32, IDNumber 18
            // instead of 32 and FullName 64 instead of 256 characters, so a longer value fails on
            // insert or update. JobId is nullable and unconstrained.
            migrationBuilder.CreateTable(
                name: "SchoolStaffs",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Surname = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    FullName = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    SerialNumber = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Gender = table.Column<int>(type: "int", nullable: false),
                    PhoneNumber = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: true),
                    IDNumber = table.Column<string>(type: "nvarchar(18)", maxLength: 18, nullable: true),
                    OnboardDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    DepartureDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    JobId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    AppUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolStaffs", x => x.Id);
                });

            // Period, TermType and DisplayOrder are required ints. TermMeasureUnitId is nullable
            // and carries no foreign key, even though SchoolTermMeasureUnits is created right
            // after this table.
            migrationBuilder.CreateTable(
                name: "SchoolTerms",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    DisplayName = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(512)", maxLength: 512, nullable: true),
                    Code = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Period = table.Column<int>(type: "int", nullable: false),
                    TermType = table.Column<int>(type: "int", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
                    TermMeasureUnitId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolTerms", x => x.Id);
                });

            // Same columns as SchoolJobs and SchoolContactWays, but Name and DisplayName are
            // capped at 64 characters and Description at 512 rather than 128 and 256.
            migrationBuilder.CreateTable(
                name: "SchoolTermMeasureUnits",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    DisplayName = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(512)", maxLength: 512, nullable: true),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolTermMeasureUnits", x => x.Id);
                });

            // Created after both SchoolStudents and SchoolClasses because it references each.
            // StudentId and ClassId are both required, so every history row belongs to exactly one
            // student and one class; ChangeType is a required int.
            migrationBuilder.CreateTable(
                name: "SchoolStudentClassHistories",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    StudentId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ClassId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Reason = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    ChangedTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ChangeType = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolStudentClassHistories", x => x.Id);
                    // Cascade from the class side: deleting a class deletes its history rows.
                    table.ForeignKey(
                        name: "FK_SchoolStudentClassHistories_SchoolClasses_ClassId",
                        column: x => x.ClassId,
                        principalTable: "SchoolClasses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from the student side as well, so a history row goes when either its
                    // student or its class is deleted.
                    table.ForeignKey(
                        name: "FK_SchoolStudentClassHistories_SchoolStudents_StudentId",
                        column: x => x.StudentId,
                        principalTable: "SchoolStudents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Has the same two required references as the history table, plus IsMajor, check-in
            // and check-out dates with their reasons, IsActive and DisplayOrder. Both dates are
            // non-null datetime2, so a row needs a CheckOutDate value at insert time.
            migrationBuilder.CreateTable(
                name: "SchoolStudentClasses",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    StudentId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ClassId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    IsMajor = table.Column<bool>(type: "bit", nullable: false),
                    CheckInDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CheckInReason = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    CheckOutDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CheckOutReason = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolStudentClasses", x => x.Id);
                    // As with the history table, deleting either the class or the student removes
                    // the link rows, through this key and the next.
                    table.ForeignKey(
                        name: "FK_SchoolStudentClasses_SchoolClasses_ClassId",
                        column: x => x.ClassId,
                        principalTable: "SchoolClasses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SchoolStudentClasses_SchoolStudents_StudentId",
                        column: x => x.StudentId,
                        principalTable: "SchoolStudents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Lookup rows with a required 128-character Name and a 512-character Description;
            // SchoolStudents.SchoolUnitId is not constrained to this table.
            migrationBuilder.CreateTable(
                name: "SchoolSchoolUnits",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    FullName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(512)", maxLength: 512, nullable: true),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolSchoolUnits", x => x.Id);
                });

            // Points, PointsBalance and ValidPoints are int, while UsedAmount is decimal(18,4).
            // RelatedOrderId and AppUserId are required Guids without foreign keys, so every row
            // must carry both ids, but the database does not check that the rows they name exist.
            migrationBuilder.CreateTable(
                name: "SchoolRewardPointsHistories",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Points = table.Column<int>(type: "int", nullable: false),
                    PointsBalance = table.Column<int>(type: "int", nullable: false),
                    UsedAmount = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    Message = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    EndDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ValidPoints = table.Column<int>(type: "int", nullable: false),
                    RelatedOrderId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOnTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    RewardPointType = table.Column<int>(type: "int", nullable: false),
                    AppUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolRewardPointsHistories", x => x.Id);
                });

            // Links a pay structure to a pay unit with a BaseAmount and a Factor, and is created
            // after both because it references each. The only unique key is Id, so two rows with
            // the same structure and unit pair are both accepted.
            migrationBuilder.CreateTable(
                name: "SchoolPayStructurePayUnits",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    PayStructureId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    PayUnitId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    BaseAmount = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    Factor = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    IsAutomaticallyCalculateEnabled = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolPayStructurePayUnits", x => x.Id);
                    // Cascade: deleting a pay structure deletes its link rows.
                    table.ForeignKey(
                        name: "FK_SchoolPayStructurePayUnits_SchoolPayStructures_PayStructureId",
                        column: x => x.PayStructureId,
                        principalTable: "SchoolPayStructures",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade: deleting a pay unit deletes its link rows, but a pay unit is not
                    // removed with its category because that key above takes no action.
                    table.ForeignKey(
                        name: "FK_SchoolPayStructurePayUnits_SchoolPayUnits_PayUnitId",
                        column: x => x.PayUnitId,
                        principalTable: "SchoolPayUnits",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each pay item belongs to one salary through the required SalaryId. PayUnitId is
            // nullable and has no foreign key, unlike the PayUnitId in SchoolPayStructurePayUnits,
            // so deleting a pay unit leaves pay items untouched.
            migrationBuilder.CreateTable(
                name: "SchoolPayItems",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    BaseAmount = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    Factor = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    Due = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    ActualPaid = table.Column<decimal>(type: "decimal(18,4)", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
                    SalaryId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    PayUnitId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolPayItems", x => x.Id);
                    // Cascade: deleting a salary deletes all of its pay items.
                    table.ForeignKey(
                        name: "FK_SchoolPayItems_SchoolSalaries_SalaryId",
                        column: x => x.SalaryId,
                        principalTable: "SchoolSalaries",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Lookup table; SchoolStaffs.JobId is not tied to it by any constraint in this
            // migration.
            migrationBuilder.CreateTable(
                name: "SchoolJobs",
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
                    table.PrimaryKey("PK_SchoolJobs", x => x.Id);
                });

            // Backs the Grade entity: Name is required up to 128 characters, Code is limited to
            // 32, and BeginTime and EndTime are both non-null datetime2.
            migrationBuilder.CreateTable(
                name: "SchoolGrades",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Code = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    BeginTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EndTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    DisplayName = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolGrades", x => x.Id);
                });

            // Backs FollowUpWay. SchoolFollows.FollowUpWayId is not constrained to this table, so
            // deleting a way leaves follows holding its old Id.
            migrationBuilder.CreateTable(
                name: "SchoolFollowUpWays",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolFollowUpWays", x => x.Id);
                });

            // Backs FollowStatus with a required Name, a non-null IsPreSelected bit and a
            // DisplayOrder; SchoolFollows.FollowStatusId is not constrained to it.
            migrationBuilder.CreateTable(
                name: "SchoolFollowStatuses",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    IsPreSelected = table.Column<bool>(type: "bit", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolFollowStatuses", x => x.Id);
                });

            // Lookup table with the same 128, 128 and 256 character limits as SchoolJobs;
            // SchoolStudents.ContactWayId is not constrained to it.
            migrationBuilder.CreateTable(
                name: "SchoolContactWays",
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
                    table.PrimaryKey("PK_SchoolContactWays", x => x.Id);
                });

            // StudentId is required here, unlike the optional student ids elsewhere, and it
            // cascades, so deleting a student deletes its contact persons. ContactPersonType is an
            // int column and IsPrimary a non-null bit; no constraint limits a student to one
            // primary contact.
            migrationBuilder.CreateTable(
                name: "SchoolContactPersons",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: false),
                    Surname = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    FullName = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    ContactPersonType = table.Column<int>(type: "int", nullable: false),
                    PhoneNumber = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Description = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    IsPrimary = table.Column<bool>(type: "bit", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
                    StudentId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolContactPersons", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SchoolContactPersons_SchoolStudents_StudentId",
                        column: x => x.StudentId,
                        principalTable: "SchoolStudents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Backs Comment. FollowId is required and cascades from SchoolFollows, while ParentId
            // is a nullable Guid with no foreign key, so deleting a comment does not touch rows
            // whose ParentId names it.
            migrationBuilder.CreateTable(
                name: "SchoolComments",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
                    Content = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    ParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    FollowId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolComments", x => x.Id);
                    // Deleting a follow removes every comment that carries its FollowId.
                    table.ForeignKey(
                        name: "FK_SchoolComments_SchoolFollows_FollowId",
                        column: x => x.FollowId,
                        principalTable: "SchoolFollows",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Created last because it references both SchoolClasses and SchoolStaffs. SubjectId is
            // required but has no table behind it here. The three role flags are separate bits, so
            // one row can set any combination of them.
            migrationBuilder.CreateTable(
                name: "SchoolClassStaffs",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ClassId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StaffId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    IsClassAdviser = table.Column<bool>(type: "bit", nullable: false),
                    IsHeadTeacher = table.Column<bool>(type: "bit", nullable: false),
                    IsAssistantTeacher = table.Column<bool>(type: "bit", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
                    SubjectId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SchoolClassStaffs", x => x.Id);
                    // Cascade from the class side: deleting a class removes its staff assignment
                    // rows.
                    table.ForeignKey(
                        name: "FK_SchoolClassStaffs_SchoolClasses_ClassId",
                        column: x => x.ClassId,
                        principalTable: "SchoolClasses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from the staff side as well, so an assignment row goes when either
                    // its class or its staff member is deleted.
                    table.ForeignKey(
                        name: "FK_SchoolClassStaffs_SchoolStaffs_StaffId",
                        column: x => x.StaffId,
                        principalTable: "SchoolStaffs",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQL Server does not index a foreign key column by itself, so each key gets an
            // explicit index. This serves lookups and joins from the principal side and the checks
            // the database runs when a principal row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolPayUnits_PayUnitCategoryId",
                table: "SchoolPayUnits",
                column: "PayUnitCategoryId");

            // The two keys of the history table get separate single-column indexes, one for each
            // cascade path, rather than one composite index.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolStudentClassHistories_ClassId",
                table: "SchoolStudentClassHistories",
                column: "ClassId");

            migrationBuilder.CreateIndex(
                name: "IX_SchoolStudentClassHistories_StudentId",
                table: "SchoolStudentClassHistories",
                column: "StudentId");

            // Separate indexes again, so finding a class's students and a student's classes can
            // each use one.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolStudentClasses_ClassId",
                table: "SchoolStudentClasses",
                column: "ClassId");

            migrationBuilder.CreateIndex(
                name: "IX_SchoolStudentClasses_StudentId",
                table: "SchoolStudentClasses",
                column: "StudentId");

            // Non-unique, so repeated structure and unit pairs stay allowed.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolPayStructurePayUnits_PayStructureId",
                table: "SchoolPayStructurePayUnits",
                column: "PayStructureId");

            migrationBuilder.CreateIndex(
                name: "IX_SchoolPayStructurePayUnits_PayUnitId",
                table: "SchoolPayStructurePayUnits",
                column: "PayUnitId");

            // Serves listing a salary's pay items and the cascade when a salary is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolPayItems_SalaryId",
                table: "SchoolPayItems",
                column: "SalaryId");

            // Serves listing a student's contacts and the cascade from SchoolStudents.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolContactPersons_StudentId",
                table: "SchoolContactPersons",
                column: "StudentId");

            // Serves fetching a follow's comments and the cascade when a follow is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolComments_FollowId",
                table: "SchoolComments",
                column: "FollowId");

            // Class side of the staff assignment table; the next index covers the staff side, one
            // for each cascading key.
            migrationBuilder.CreateIndex(
                name: "IX_SchoolClassStaffs_ClassId",
                table: "SchoolClassStaffs",
                column: "ClassId");

            migrationBuilder.CreateIndex(
                name: "IX_SchoolClassStaffs_StaffId",
                table: "SchoolClassStaffs",
                column: "StaffId");
        }
    }
}
