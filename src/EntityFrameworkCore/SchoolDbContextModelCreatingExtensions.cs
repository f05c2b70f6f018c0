/*
 * Builds the Entity Framework Core model for the school domain. ConfigureSchool extends
 * ModelBuilder: it maps each entity to a table whose name starts with "School", and it sets column
 * names, string length limits, required flags, decimal precision and the foreign keys between
 * entities. Each entity gets one builder.Entity block that calls ToTable, then ABP's
 * ConfigureByConvention, and then adds its own properties and relationships. The method keeps no
 * state and only adds to the builder it is given, so it has to run while the context's model is
 * being built. A block may name an entity that is configured further down, because EF Core
 * resolves the whole model only after every block has run.
 */
using Zaltavan.School.AppFileDescriptors;
using Zaltavan.School.Ages;
using Zaltavan.School.Approvals;
using Zaltavan.School.Attachments;
using Zaltavan.School.Bunks;
using Zaltavan.School.Buildings;
using Zaltavan.School.Classes;
using Zaltavan.School.Common;
using Zaltavan.School.Contacts;
using Zaltavan.School.Follows;
using Zaltavan.School.Grades;
using Zaltavan.School.Referrals;
using Zaltavan.School.RewardPoints;
using Zaltavan.School.Rooms;
using Zaltavan.School.Salaries;
using Zaltavan.School.SchoolGrades;
using Zaltavan.School.Schools;
using Zaltavan.School.Staffs;
using Zaltavan.School.Students;
using Zaltavan.School.Terms;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zaltavan.School.EntityFrameworkCore;

/// <summary>
/// Static, so the single method can be called as builder.ConfigureSchool() on any ModelBuilder.
/// </summary>
public static class SchoolDbContextModelCreatingExtensions
{
    /// <summary>
    /// builder.Entity&lt;T&gt; returns the existing configuration for T when there is one. A second
    /// call on the same builder therefore reapplies the same settings to the same entity types and
    /// adds no duplicate entities.
    /// </summary>
    public static void ConfigureSchool(this ModelBuilder builder)
    {
        // Fails before any entity is touched: ABP's Check.NotNull throws ArgumentNullException
        // that names builder when builder is null.
        Check.NotNull(builder, nameof(builder));

        // Lookup table whose Name limit is 64 characters, tighter than the 128 used by most other
        // lookup blocks in this method.
        builder.Entity<TermMeasureUnit>(b =>
        {
            b.ToTable<TermMeasureUnit>("SchoolTermMeasureUnits");
            // Every block calls ConfigureByConvention right after ToTable. It applies ABP's
            // standard mappings for the base-class members the entity has, such as audit,
            // soft-delete, concurrency and extra-property columns. The explicit Property calls
            // that follow are applied afterwards and can still change single columns.
            b.ConfigureByConvention();

            // The column name matches the property name. The same line appears in every block
            // except AppFileDescriptor, which maps no TenantId.
            b.Property(x => x.TenantId).HasColumnName("TenantId");
            // IsRequired makes the column NOT NULL, so saving a TermMeasureUnit with a null Name
            // fails. HasMaxLength(64) sizes the column to at most 64 characters.
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(64);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(64);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(512);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Code is capped at 32 characters. Period and TermType get only a column name, so their
        // store types follow EF's defaults for their CLR types.
        builder.Entity<Term>(b =>
        {
            b.ToTable<Term>("SchoolTerms");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(64);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(64);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(512);
            b.Property(x => x.Code).HasColumnName("Code").HasMaxLength(32);
            b.Property(x => x.Period).HasColumnName("Period");
            b.Property(x => x.TermType).HasColumnName("TermType");
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // This is Grade, mapped to SchoolGrades. SchoolGrade, further down, is a different entity
        // mapped to SchoolSchoolGrades, so the two table names must not be swapped.
        builder.Entity<Grade>(b =>
        {
            b.ToTable<Grade>("SchoolGrades");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Code).HasColumnName("Code").HasMaxLength(32);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            // BeginTime and EndTime are independent columns, and nothing in this mapping requires
            // EndTime to come after BeginTime.
            b.Property(x => x.BeginTime).HasColumnName("BeginTime");
            b.Property(x => x.EndTime).HasColumnName("EndTime");
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
        });

        // Same shape as the Job and PayUnitCategory lookups: a required Name of 128 characters,
        // DisplayName 128, Description 256 and a DisplayOrder column.
        builder.Entity<ContactWay>(b =>
        {
            b.ToTable<ContactWay>("SchoolContactWays");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Job rows are referenced by Staff.JobId, which is configured in the last block with
        // SetNull on delete rather than cascade.
        builder.Entity<Job>(b =>
        {
            b.ToTable<Job>("SchoolJobs");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Join between Class and Staff that carries role flags. ClassId and StaffId are mapped as
        // columns here and also serve as the foreign keys of the two relationships below.
        builder.Entity<ClassStaff>(b =>
        {
            b.ToTable<ClassStaff>("SchoolClassStaffs");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.ClassId).HasColumnName("ClassId");
            b.Property(x => x.StaffId).HasColumnName("StaffId");
            b.Property(x => x.IsClassAdviser).HasColumnName("IsClassAdviser");
            b.Property(x => x.IsHeadTeacher).HasColumnName("IsHeadTeacher");
            b.Property(x => x.IsAssistantTeacher).HasColumnName("IsAssistantTeacher");
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
            // SubjectId is only a column. No relationship is configured for it, so the database
            // does not check that it names an existing row.
            b.Property(x => x.SubjectId).HasColumnName("SubjectId");

            // Configure relationship
            b.HasOne(x => x.Class)
                .WithMany(c => c.ClassStaffs)
                .HasForeignKey(x => x.ClassId)
                .HasPrincipalKey(c => c.Id)
                .OnDelete(DeleteBehavior.Cascade);

            // Cascade is set on both relationships, so a ClassStaff row is removed when either its
            // Class or its Staff is deleted. For example, deleting a staff member assigned to
            // three classes removes those three ClassStaff rows and leaves the classes in place.
            b.HasOne(x => x.Staff)
                .WithMany(s => s.ClassStaffs)
                .HasForeignKey(x => x.StaffId)
                .HasPrincipalKey(s => s.Id)
                .OnDelete(DeleteBehavior.Cascade);
        });

        // IsPreSelected is a plain column, and nothing in this mapping limits how many statuses
        // may have it set.
        builder.Entity<FollowStatus>(b =>
        {
            b.ToTable<FollowStatus>("SchoolFollowStatuses");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.IsPreSelected).HasColumnName("IsPreSelected");
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Lookup without a DisplayName column, unlike ContactWay and Job; it keeps only Name,
        // Description and DisplayOrder.
        builder.Entity<FollowUpWay>(b =>
        {
            b.ToTable<FollowUpWay>("SchoolFollowUpWays");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // FollowId has no Property call of its own; it becomes a column through HasForeignKey in
        // the relationship below. Follow is configured later in the method, which EF allows. The
        // relationship cascades, so deleting a Follow removes its comments.
        builder.Entity<Comment>(b =>
        {
            b.ToTable<Comment>("SchoolComments");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Title).HasColumnName("Title").HasMaxLength(128);
            b.Property(x => x.Content).HasColumnName("Content").HasMaxLength(256);
            // ParentId is stored as a column only. No self-referencing relationship is configured,
            // so the database does not check that it names an existing comment, and deleting a
            // parent comment does not cascade to its replies.
            b.Property(x => x.ParentId).HasColumnName("ParentId");

            // Configure relationship
            b.HasOne(x => x.Follow)
                .WithMany(f => f.Comments)
                .HasForeignKey(c => c.FollowId)
                .HasPrincipalKey(f => f.Id)
                .OnDelete(DeleteBehavior.Cascade);
        });

        // One row per class change of a student. The row cascades from both Student and Class, so
        // a student's history rows are removed when that student or that class is deleted.
        builder.Entity<StudentClassHistory>(b =>
        {
            b.ToTable<StudentClassHistory>("SchoolStudentClassHistories");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.StudentId).HasColumnName("StudentId");
            b.Property(x => x.ClassId).HasColumnName("ClassId");
            b.Property(x => x.Reason).HasColumnName("Reason").HasMaxLength(128);
            b.Property(x => x.ChangedTime).HasColumnName("ChangedTime");
            b.Property(x => x.ChangeType).HasColumnName("ChangeType");

            // Configure relationships
            b.HasOne(x => x.Student)
                .WithMany(s => s.StudentClassHistories)
                .HasForeignKey(sch => sch.StudentId)
                .HasPrincipalKey(s => s.Id)
                .OnDelete(DeleteBehavior.Cascade);

            b.HasOne(x => x.Class)
                .WithMany(c => c.StudentClassHistories)
                .HasForeignKey(sch => sch.ClassId)
                .HasPrincipalKey(c => c.Id)
                .OnDelete(DeleteBehavior.Cascade);
        });

        // Parent of PayUnit through PayUnit.PayUnitCategoryId. That relationship is configured in
        // the PayUnit block, not here.
        builder.Entity<PayUnitCategory>(b =>
        {
            b.ToTable<PayUnitCategory>("SchoolPayUnitCategories");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Linked to pay units through PayStructurePayUnit, which cascades, and to staff through
        // StaffPayStructure, which uses NoAction. Deleting a structure therefore behaves
        // differently for each of these two tables.
        builder.Entity<PayStructure>(b =>
        {
            b.ToTable<PayStructure>("SchoolPayStructures");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
            b.Property(x => x.Alias).HasColumnName("Alias").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Salary's money and day-count fields all use decimal(18, 4): 18 digits in total with 4
        // after the point. The largest storable magnitude is therefore 99,999,999,999,999.9999,
        // while a value such as 1234.56789 has one more fractional digit than the column keeps.
        builder.Entity<Salary>(b =>
        {
            b.ToTable<Salary>("SchoolSalaries");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
            b.Property(x => x.Date).HasColumnName("Date");
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            // SalaryBeforeTax, IndividualIncomeTax, OtherDeducted and ActualPaid are stored
            // independently. This mapping does not derive ActualPaid from the other three, so any
            // such rule has to be kept by the code that writes them.
            b.Property(x => x.SalaryBeforeTax).HasColumnName("SalaryBeforeTax").HasColumnType("decimal(18, 4)");
            b.Property(x => x.IndividualIncomeTax).HasColumnName("IndividualIncomeTax").HasColumnType("decimal(18, 4)");
            b.Property(x => x.OtherDeducted).HasColumnName("OtherDeducted").HasColumnType("decimal(18, 4)");
            b.Property(x => x.ActualPaid).HasColumnName("ActualPaid").HasColumnType("decimal(18, 4)");
            b.Property(x => x.PaymentMethodId).HasColumnName("PaymentMethodId");
            // The attendance day counts are decimal columns rather than integer ones, so
            // fractional values such as 21.5 days are stored exactly.
            b.Property(x => x.AttendanceDueDays).HasColumnName("AttendanceDueDays").HasColumnType("decimal(18, 4)");
            b.Property(x => x.AttendanceDays).HasColumnName("AttendanceDays").HasColumnType("decimal(18, 4)");
            b.Property(x => x.PositionAttendanceDueDays).HasColumnName("PositionAttendanceDueDays").HasColumnType("decimal(18, 4)");
            b.Property(x => x.PositionAttendanceDays).HasColumnName("PositionAttendanceDays").HasColumnType("decimal(18, 4)");
            // SerialNumber is optional text of at most 64 characters. No unique index is
            // configured, so the database does not prevent two salaries from sharing one serial
            // number.
            b.Property(x => x.SerialNumber).HasColumnName("SerialNumber").HasMaxLength(64);
            b.Property(x => x.SalaryDate).HasColumnName("SalaryDate");
            b.Property(x => x.Comment).HasColumnName("Comment").HasMaxLength(256);
            b.Property(x => x.PlannedCost).HasColumnName("PlannedCost").HasColumnType("decimal(18, 4)");
        });

        // Line items of a Salary. BaseAmount, Factor, Due and ActualPaid use the same decimal(18,
        // 4) columns as Salary, so a factor of 1.25 fits exactly. The relationship below cascades,
        // so deleting a Salary removes all of its PayItems.
        builder.Entity<PayItem>(b =>
        {
            b.ToTable<PayItem>("SchoolPayItems");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.BaseAmount).HasColumnName("BaseAmount").HasColumnType("decimal(18, 4)");
            b.Property(x => x.Factor).HasColumnName("Factor").HasColumnType("decimal(18, 4)");
            b.Property(x => x.Due).HasColumnName("Due").HasColumnType("decimal(18, 4)");
            b.Property(x => x.ActualPaid).HasColumnName("ActualPaid").HasColumnType("decimal(18, 4)");
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");

            // Configure relationship
            b.HasOne(x => x.Salary)
                .WithMany(s => s.PayItems)
                .HasForeignKey(x => x.SalaryId)
                .HasPrincipalKey(s => s.Id)
                .OnDelete(DeleteBehavior.Cascade);
        });

        // The entity is named SchoolUnit, which together with the common prefix gives the doubled
        // table name SchoolSchoolUnits.
        builder.Entity<SchoolUnit>(b =>
        {
            b.ToTable<SchoolUnit>("SchoolSchoolUnits");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.FullName).HasColumnName("FullName").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(512);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Enrolment of a student in a class, with check-in and check-out data and an IsMajor flag.
        // Nothing in the mapping limits a student to one major class or to one active enrolment.
        builder.Entity<StudentClass>(b =>
        {
            b.ToTable<StudentClass>("SchoolStudentClasses");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.StudentId).HasColumnName("StudentId");
            b.Property(x => x.ClassId).HasColumnName("ClassId");
            b.Property(x => x.IsMajor).HasColumnName("IsMajor");
            b.Property(x => x.CheckInDate).HasColumnName("CheckInDate");
            b.Property(x => x.CheckInReason).HasColumnName("CheckInReason").HasMaxLength(128);
            // CheckOutDate and CheckOutReason are ordinary columns next to IsActive. The mapping
            // does not tie IsActive to whether a check-out date is set.
            b.Property(x => x.CheckOutDate).HasColumnName("CheckOutDate");
            b.Property(x => x.CheckOutReason).HasColumnName("CheckOutReason").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.IsActive).HasColumnName("IsActive");
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");

            // Configure relationships
            b.HasOne(x => x.Student)
                .WithMany(s => s.StudentClasses)
                .HasForeignKey(sc => sc.StudentId)
                .HasPrincipalKey(s => s.Id)
                .OnDelete(DeleteBehavior.Cascade);

            // This relationship also cascades, so deleting a class removes every enrolment row for
            // it, in addition to the cascades from the same Class in ClassStaff and
            // StudentClassHistory.
            b.HasOne(x => x.Class)
                .WithMany(c => c.StudentClasses)
                .HasForeignKey(sc => sc.ClassId)
                .HasPrincipalKey(c => c.Id)
                .OnDelete(DeleteBehavior.Cascade);
        });

        // Contact people of a student, reached through StudentId with cascade delete, so a
        // student's contacts are removed along with the student. FullName allows 256 characters,
        // twice the 128 allowed for each of Name and Surname.
        builder.Entity<ContactPerson>(b =>
        {
            b.ToTable<ContactPerson>("SchoolContactPersons");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Surname).HasColumnName("Surname").HasMaxLength(128);
            b.Property(x => x.FullName).HasColumnName("FullName").HasMaxLength(256);
            b.Property(x => x.ContactPersonType).HasColumnName("ContactPersonType");
            b.Property(x => x.PhoneNumber).HasColumnName("PhoneNumber").HasMaxLength(32);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(128);
            // IsPrimary is a plain flag, and nothing in this mapping restricts a student to a
            // single primary contact.
            b.Property(x => x.IsPrimary).HasColumnName("IsPrimary");
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");

            // Configure relationship
            b.HasOne(x => x.Student)
                .WithMany(s => s.ContactPersons)
                .HasForeignKey(x => x.StudentId)
                .HasPrincipalKey(s => s.Id)
                .OnDelete(DeleteBehavior.Cascade);
        });

        // No relationship is configured for this entity. RelatedOrderId is a bare column and no
        // owner key is mapped here, so the database checks none of these links.
        builder.Entity<RewardPointsHistory>(b =>
        {
            b.ToTable<RewardPointsHistory>("SchoolRewardPointsHistories");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Points).HasColumnName("Points");
            b.Property(x => x.PointsBalance).HasColumnName("PointsBalance");
            // Of the amount fields, only UsedAmount gets decimal(18, 4). Points, PointsBalance and
            // ValidPoints keep EF's default store types for their CLR types.
            b.Property(x => x.UsedAmount).HasColumnName("UsedAmount").HasColumnType("decimal(18, 4)");
            b.Property(x => x.Message).HasColumnName("Message").HasMaxLength(256);
            b.Property(x => x.EndDate).HasColumnName("EndDate");
            b.Property(x => x.ValidPoints).HasColumnName("ValidPoints");
            b.Property(x => x.RelatedOrderId).HasColumnName("RelatedOrderId");
            b.Property(x => x.CreatedOnTime).HasColumnName("CreatedOnTime");
            b.Property(x => x.RewardPointType).HasColumnName("RewardPointType");
        });

        // Record is required and holds at most 256 characters. Comment rows point back here
        // through FollowId, with cascade configured in the Comment block above.
        builder.Entity<Follow>(b =>
        {
            b.ToTable<Follow>("SchoolFollows");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Record).HasColumnName("Record").IsRequired().HasMaxLength(256);
            b.Property(x => x.FollowUpTime).HasColumnName("FollowUpTime");
            b.Property(x => x.NextFollowUpTime).HasColumnName("NextFollowUpTime");
            b.Property(x => x.Source).HasColumnName("Source").HasMaxLength(128);
            b.Property(x => x.SourceType).HasColumnName("SourceType");
            b.Property(x => x.RecordType).HasColumnName("RecordType");
        });

        // Alias and DisplayName get no HasMaxLength here, unlike the matching columns of the other
        // blocks, so their column sizes follow EF's default for their types. The relationship to
        // PayUnitCategory sets no OnDelete, so EF's convention decides: cascade if
        // PayUnitCategoryId is non-nullable, and client-side set-null if it is nullable.
        builder.Entity<PayUnit>(b =>
        {
            b.ToTable<PayUnit>("SchoolPayUnits");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Alias).HasColumnName("Alias");
            b.Property(x => x.DisplayName).HasColumnName("DisplayName");
            b.Property(x => x.PayUnitType).HasColumnName("PayUnitType");

            // Configure relationship
            b.HasOne(x => x.PayUnitCategory)
                .WithMany(puc => puc.PayUnits)
                .HasForeignKey(x => x.PayUnitCategoryId);
        });

        // ReferralType also exists on Referral, but no relationship links Referral to
        // ReferralCategory in this mapping, so the two columns are independent.
        builder.Entity<ReferralCategory>(b =>
        {
            b.ToTable<ReferralCategory>("SchoolReferralCategories");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Alias).HasColumnName("Alias").HasMaxLength(128);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
            b.Property(x => x.Code).HasColumnName("Code").HasMaxLength(32);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.ReferralType).HasColumnName("ReferralType");
            b.Property(x => x.IsActive).HasColumnName("IsActive");
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Progress is kept as separate initial, current and target values plus ProgressState, with
        // no formula tying them together here. ReferrerId is a bare column with no foreign key.
        builder.Entity<Referral>(b =>
        {
            b.ToTable<Referral>("SchoolReferrals");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.KeyResult).HasColumnName("KeyResult").IsRequired().HasMaxLength(256);
            b.Property(x => x.ProgressInitialValue).HasColumnName("ProgressInitialValue");
            b.Property(x => x.ProgressCurrentValue).HasColumnName("ProgressCurrentValue");
            b.Property(x => x.ProgressTargetValue).HasColumnName("ProgressTargetValue");
            b.Property(x => x.ProgressState).HasColumnName("ProgressState");
            b.Property(x => x.Proportion).HasColumnName("Proportion");
            b.Property(x => x.Point).HasColumnName("Point");
            // BasicAmount is the only field in this block given decimal(18, 4). Proportion and
            // Point keep EF's default store types.
            b.Property(x => x.BasicAmount).HasColumnName("BasicAmount").HasColumnType("decimal(18, 4)");
            b.Property(x => x.ReferrerId).HasColumnName("ReferrerId");
            b.Property(x => x.ReferralName).HasColumnName("ReferralName").HasMaxLength(128);
            b.Property(x => x.ReferralType).HasColumnName("ReferralType");
            b.Property(x => x.SettlementState).HasColumnName("SettlementState");
        });

        // SettlementNumber is required and holds at most 128 characters. SettlementAmount and
        // RefundedAmount are separate decimal(18, 4) columns, and this mapping does not relate one
        // to the other.
        builder.Entity<ReferralSettlement>(b =>
        {
            b.ToTable<ReferralSettlement>("SchoolReferralSettlements");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.SettlementNumber).HasColumnName("SettlementNumber").IsRequired().HasMaxLength(128);
            b.Property(x => x.SettlementAmount).HasColumnName("SettlementAmount").HasColumnType("decimal(18, 4)");
            b.Property(x => x.RefundedAmount).HasColumnName("RefundedAmount").HasColumnType("decimal(18, 4)");
            b.Property(x => x.PaymentState).HasColumnName("PaymentState");
            b.Property(x => x.PaymentMethodId).HasColumnName("PaymentMethodId");
            b.Property(x => x.PaidTime).HasColumnName("PaidTime");
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(128);
        });

        // The relationship below omits HasPrincipalKey, so ReferralSettlementId targets
        // ReferralSettlement's primary key. It cascades, so deleting a settlement removes its
        // notes.
        builder.Entity<ReferralSettlementNote>(b =>
        {
            b.ToTable<ReferralSettlementNote>("SchoolReferralSettlementNotes");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Note).HasColumnName("Note").IsRequired().HasMaxLength(256);

            // Configure relationship
            b.HasOne(x => x.ReferralSettlement)
                .WithMany(rs => rs.ReferralSettlementNotes)
                .HasForeignKey(x => x.ReferralSettlementId)
                .OnDelete(DeleteBehavior.Cascade);
        });

        // Join between PayStructure and PayUnit that carries a per-structure BaseAmount and Factor
        // plus flags on how the unit is counted. Both relationships cascade, so removing either
        // the structure or the unit removes the join rows and leaves the entity on the other side.
        builder.Entity<PayStructurePayUnit>(b =>
        {
            b.ToTable<PayStructurePayUnit>("SchoolPayStructurePayUnits");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.PayStructureId).HasColumnName("PayStructureId");
            b.Property(x => x.PayUnitId).HasColumnName("PayUnitId");
            b.Property(x => x.BaseAmount).HasColumnName("BaseAmount").HasColumnType("decimal(18, 4)");
            b.Property(x => x.Factor).HasColumnName("Factor").HasColumnType("decimal(18, 4)");
            b.Property(x => x.IsAutomaticallyCalculateEnabled).HasColumnName("IsAutomaticallyCalculateEnabled");
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
            b.Property(x => x.IsDeduction).HasColumnName("IsDeduction");
            b.Property(x => x.KeepDueSameAsActual).HasColumnName("KeepDueSameAsActual");
            b.Property(x => x.NotIncludedInTotal).HasColumnName("NotIncludedInTotal");

            // Configure relationships
            b.HasOne(x => x.PayStructure)
                .WithMany(ps => ps.PayStructurePayUnits)
                .HasForeignKey(x => x.PayStructureId)
                .HasPrincipalKey(ps => ps.Id)
                .OnDelete(DeleteBehavior.Cascade);

            // Because of this cascade, deleting a PayUnit removes it from every pay structure that
            // used it, including its BaseAmount and Factor settings there.
            b.HasOne(x => x.PayUnit)
                .WithMany(pu => pu.PayStructurePayUnits)
                .HasForeignKey(x => x.PayUnitId)
                .HasPrincipalKey(pu => pu.Id)
                .OnDelete(DeleteBehavior.Cascade);
        });

        // LeaveState and ApprovalState are separate columns. ApplicantId is a bare column with no
        // foreign key configured.
        builder.Entity<Leave>(b =>
        {
            b.ToTable<Leave>("SchoolLeaves");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Number).HasColumnName("Number").HasMaxLength(64);
            b.Property(x => x.LeaveType).HasColumnName("LeaveType");
            b.Property(x => x.BeginTime).HasColumnName("BeginTime");
            b.Property(x => x.EndTime).HasColumnName("EndTime");
            b.Property(x => x.ClosedTime).HasColumnName("ClosedTime");
            b.Property(x => x.Duration).HasColumnName("Duration");
            b.Property(x => x.Reason).HasColumnName("Reason").HasMaxLength(256);
            b.Property(x => x.LeaveState).HasColumnName("LeaveState");
            b.Property(x => x.ApprovalState).HasColumnName("ApprovalState");
            b.Property(x => x.ApplicantId).HasColumnName("ApplicantId");
        });

        // Change log of a Leave. Each row stores the state it moved to, a reason and a time.
        builder.Entity<LeaveChange>(b =>
        {
            b.ToTable<LeaveChange>("SchoolLeaveChanges");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.LeaveState).HasColumnName("LeaveState");
            b.Property(x => x.LeaveChangeReason).HasColumnName("LeaveChangeReason");
            b.Property(x => x.ChangeTime).HasColumnName("ChangeTime");

            // This relationship has no navigation on either side; only the LeaveId key exists on
            // LeaveChange. IsRequired makes LeaveId NOT NULL, and with no OnDelete the convention
            // for required relationships applies, which is cascade, so deleting a Leave deletes
            // its change rows.
            b.HasOne<Leave>().WithMany().IsRequired().HasForeignKey(x => x.LeaveId);
        });

        // ApprovalId and ApproverId are required, but no relationship is configured for them here.
        // The database checks only that both are present, not what they point to.
        builder.Entity<Approver>(b =>
        {
            b.ToTable<Approver>("SchoolApprovers");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.ApprovalType).HasColumnName("ApprovalType");
            b.Property(x => x.ApprovalState).HasColumnName("ApprovalState");
            b.Property(x => x.ApprovalComment).HasColumnName("ApprovalComment").HasMaxLength(128);
            b.Property(x => x.ApprovalRecord).HasColumnName("ApprovalRecord").HasMaxLength(128);
            b.Property(x => x.ApprovalId).HasColumnName("ApprovalId").IsRequired();
            b.Property(x => x.ApproverId).HasColumnName("ApproverId").IsRequired();
        });

        // CheckCode is limited to 32 characters. Number is limited to 64, the same limit as
        // Leave.Number.
        builder.Entity<LeaveSchool>(b =>
        {
            b.ToTable<LeaveSchool>("SchoolLeaveSchools");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Number).HasColumnName("Number").HasMaxLength(64);
            b.Property(x => x.LeaveSchoolType).HasColumnName("LeaveSchoolType");
            b.Property(x => x.CheckoutTime).HasColumnName("CheckoutTime");
            b.Property(x => x.ApprovalState).HasColumnName("ApprovalState");
            b.Property(x => x.Reason).HasColumnName("Reason").HasMaxLength(256);
            b.Property(x => x.Remark).HasColumnName("Remark").HasMaxLength(256);
            b.Property(x => x.CheckCode).HasColumnName("CheckCode").HasMaxLength(32);

            // Required link to Student without navigations. As with LeaveChange, the convention
            // cascades, so a student's LeaveSchool rows are removed along with the student.
            b.HasOne<Student>().WithMany().IsRequired().HasForeignKey(x => x.StudentId);
        });

        // ApprovalId is required but has no relationship, like the column of the same name on
        // Approver.
        builder.Entity<ApprovalRecord>(b =>
        {
            b.ToTable<ApprovalRecord>("SchoolApprovalRecords");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Record).HasColumnName("Record").HasMaxLength(128);
            b.Property(x => x.Comment).HasColumnName("Comment").HasMaxLength(128);
            b.Property(x => x.ApprovalId).HasColumnName("ApprovalId").IsRequired();

            // This foreign key points at a row of SchoolApprovers, not at the separate ApproverId
            // value stored on that row. It is required, so by convention deleting that Approver
            // row cascades to its records.
            b.HasOne<Approver>().WithMany().IsRequired().HasForeignKey(x => x.ApproverId);
        });

        // Optional parent of Class through ClassCategoryId, configured in the Class block.
        builder.Entity<ClassCategory>(b =>
        {
            b.ToTable<ClassCategory>("SchoolClassCategories");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Class is the principal for ClassStaff, StudentClass and StudentClassHistory, all
        // configured above with cascade.
        builder.Entity<Class>(b =>
        {
            b.ToTable<Class>("SchoolClasses");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Code).HasColumnName("Code").HasMaxLength(32);
            b.Property(x => x.DisplayName).HasColumnName("DisplayName").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.IsActive).HasColumnName("IsActive");
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");

            // No IsRequired and no OnDelete are set. If ClassCategoryId is nullable, deleting a
            // category leaves its classes in the database and EF nulls the key only on classes it
            // is tracking. If ClassCategoryId is non-nullable, the relationship is required and
            // cascades.
            b.HasOne<ClassCategory>().WithMany().HasForeignKey(x => x.ClassCategoryId);
        });

        // Storey, State, UsageType and OUId are plain columns. Rooms link here through
        // Room.BuildingId.
        builder.Entity<Building>(b =>
        {
            b.ToTable<Building>("SchoolBuildings");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.Storey).HasColumnName("Storey");
            b.Property(x => x.Location).HasColumnName("Location").HasMaxLength(128);
            b.Property(x => x.State).HasColumnName("State");
            b.Property(x => x.UsageType).HasColumnName("UsageType");
            b.Property(x => x.OUId).HasColumnName("OUId");
        });

        // Name is limited to 64 characters, half the Building limit. Capacity is a plain column
        // with no check on its range.
        builder.Entity<Room>(b =>
        {
            b.ToTable<Room>("SchoolRooms");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(64);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.Floor).HasColumnName("Floor");
            b.Property(x => x.Capacity).HasColumnName("Capacity");
            b.Property(x => x.State).HasColumnName("State");
            b.Property(x => x.UsageType).HasColumnName("UsageType");
            b.Property(x => x.OUId).HasColumnName("OUId");

            // Same optional pattern as Class to ClassCategory: delete behaviour follows the
            // nullability of BuildingId.
            b.HasOne<Building>().WithMany().HasForeignKey(x => x.BuildingId);
        });

        // UserId, StudentId and StaffId are bare columns, so the occupant is not checked by the
        // database. Student also has its own BunkId column without a foreign key, so the database
        // does not keep the two sides in step.
        builder.Entity<Bunk>(b =>
        {
            b.ToTable<Bunk>("SchoolBunks");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Number).HasColumnName("Number").HasMaxLength(64);
            b.Property(x => x.Name).HasColumnName("Name").HasMaxLength(64);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(128);
            b.Property(x => x.UserId).HasColumnName("UserId");
            b.Property(x => x.StudentId).HasColumnName("StudentId");
            b.Property(x => x.StaffId).HasColumnName("StaffId");
            b.Property(x => x.State).HasColumnName("State");
            b.Property(x => x.CheckinTime).HasColumnName("CheckinTime");
            b.Property(x => x.CheckoutTime).HasColumnName("CheckoutTime");

            // RoomId is the only foreign key here. It is required, so by convention deleting a
            // Room cascades to its bunks.
            b.HasOne<Room>().WithMany().IsRequired().HasForeignKey(x => x.RoomId);
        });

        // FiscalYearName and FiscalYearCode are stored on the row next to FiscalYearId. No
        // fiscal-year relationship is configured, so the database does not keep them consistent
        // with any other table.
        builder.Entity<StaffAnnualCost>(b =>
        {
            b.ToTable<StaffAnnualCost>("SchoolStaffAnnualCosts");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.FiscalYearId).HasColumnName("FiscalYearId");
            b.Property(x => x.FiscalYearName).HasColumnName("FiscalYearName").HasMaxLength(128);
            b.Property(x => x.FiscalYearCode).HasColumnName("FiscalYearCode").HasMaxLength(32);
            b.Property(x => x.EstimatedCost).HasColumnName("EstimatedCost").HasColumnType("decimal(18, 4)");
            b.Property(x => x.ActualCost).HasColumnName("ActualCost").HasColumnType("decimal(18, 4)");
            b.Property(x => x.CurrentCost).HasColumnName("CurrentCost").HasColumnType("decimal(18, 4)");
            b.Property(x => x.CalendarYear).HasColumnName("CalendarYear");
            b.Property(x => x.StartDate).HasColumnName("StartDate");
            b.Property(x => x.EndDate).HasColumnName("EndDate");

            // Required link to Staff that cascades by convention, so a staff member's annual cost
            // rows are removed along with that staff member.
            b.HasOne<Staff>().WithMany().IsRequired().HasForeignKey(x => x.StaffId);
        });

        builder.Entity<StaffPayStructure>(b =>
        {
            b.ToTable<StaffPayStructure>("SchoolStaffPayStructures");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            // BeginDate and EndDate are NOT NULL, but nothing here checks that BeginDate comes
            // before EndDate.
            b.Property(x => x.BeginDate).HasColumnName("BeginDate").IsRequired();
            b.Property(x => x.EndDate).HasColumnName("EndDate").IsRequired();
            b.Property(x => x.EstimatedCost).HasColumnName("EstimatedCost").HasColumnType("decimal(18, 4)");
            b.Property(x => x.IsPaid).HasColumnName("IsPaid");
            b.Property(x => x.PaidTime).HasColumnName("PaidTime");
            b.Property(x => x.SalaryDate).HasColumnName("SalaryDate");
            b.Property(x => x.ActualCost).HasColumnName("ActualCost").HasColumnType("decimal(18, 4)");
            b.Property(x => x.CurrentCost).HasColumnName("CurrentCost").HasColumnType("decimal(18, 4)");
            b.Property(x => x.LockCurrentCost).HasColumnName("LockCurrentCost");

            // Both keys use NoAction, unlike the cascades elsewhere. The database does not
            // cascade, so the foreign key constraint refuses to delete a Staff or a PayStructure
            // while StaffPayStructure rows still point to it, and those rows must be removed
            // first.
            b.HasOne<Staff>().WithMany().IsRequired().HasForeignKey(x => x.StaffId).OnDelete(DeleteBehavior.NoAction);
            b.HasOne<PayStructure>().WithMany().IsRequired().HasForeignKey(x => x.PayStructureId).OnDelete(DeleteBehavior.NoAction);
        });

        // The owner is recorded as two required columns, EntityType (at most 64 characters) and
        // EntityId, with no foreign key. Attachments are therefore neither checked nor deleted
        // when their owner changes. FileId likewise has no relationship, even though
        // AppFileDescriptor rows are mapped below.
        builder.Entity<Attachment>(b =>
        {
            b.ToTable<Attachment>("SchoolAttachments");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(512);
            b.Property(x => x.EntityType).HasColumnName("EntityType").IsRequired().HasMaxLength(64);
            b.Property(x => x.EntityId).HasColumnName("EntityId").IsRequired();
            // EF quotes column identifiers in the SQL it generates, so a column named Group works
            // even though GROUP is an SQL keyword.
            b.Property(x => x.Group).HasColumnName("Group").HasMaxLength(32);
            b.Property(x => x.FileId).HasColumnName("FileId");
            b.Property(x => x.MimeType).HasColumnName("MimeType").HasMaxLength(128);
            b.Property(x => x.DisplayOrder).HasColumnName("DisplayOrder");
        });

        // Stage and Group are free text of at most 128 characters, not references to other tables.
        // ProcessSequence is a plain column.
        builder.Entity<SchoolGrade>(b =>
        {
            b.ToTable<SchoolGrade>("SchoolSchoolGrades");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Description).HasColumnName("Description").HasMaxLength(256);
            b.Property(x => x.Stage).HasColumnName("Stage").HasMaxLength(128);
            b.Property(x => x.Group).HasColumnName("Group").HasMaxLength(128);
            b.Property(x => x.ProcessSequence).HasColumnName("ProcessSequence");
        });

        // Name is required and holds at most 128 characters. Value keeps EF's default store type.
        builder.Entity<Age>(b =>
        {
            b.ToTable<Age>("SchoolAges");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Value).HasColumnName("Value");
        });

        // Student is the principal for StudentClass, StudentClassHistory and ContactPerson, which
        // cascade as configured above, and for LeaveSchool, which cascades by convention. Deleting
        // a student removes the rows in all four of those tables.
        builder.Entity<Student>(b =>
        {
            b.ToTable<Student>("SchoolStudents");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Surname).HasColumnName("Surname").HasMaxLength(128);
            b.Property(x => x.SerialNumber).HasColumnName("SerialNumber").HasMaxLength(64);
            b.Property(x => x.PhoneNumber).HasColumnName("PhoneNumber").HasMaxLength(32);
            b.Property(x => x.IDNumber).HasColumnName("IDNumber").HasMaxLength(32);
            b.Property(x => x.Gender).HasColumnName("Gender");
            b.Property(x => x.CheckInDate).HasColumnName("CheckInDate");
            b.Property(x => x.CheckOutDate).HasColumnName("CheckOutDate");
            b.Property(x => x.State).HasColumnName("State");
            b.Property(x => x.Nationality).HasColumnName("Nationality").HasMaxLength(64);
            b.Property(x => x.IsActive).HasColumnName("IsActive");
            b.Property(x => x.RegisteredResidence).HasColumnName("RegisteredResidence").HasMaxLength(128);
            b.Property(x => x.Remark).HasColumnName("Remark").HasMaxLength(256);
            b.Property(x => x.Birthday).HasColumnName("Birthday");
            // BunkId, DormitoryRoomId and AvatarId are bare columns. No relationship to Bunk, Room
            // or AppFileDescriptor is configured for them.
            b.Property(x => x.BunkId).HasColumnName("BunkId");
            b.Property(x => x.DormitoryRoomId).HasColumnName("DormitoryRoomId");
            b.Property(x => x.ProfessionalCourseAppraisal).HasColumnName("ProfessionalCourseAppraisal").HasMaxLength(256);
            b.Property(x => x.LiteracyCourseAppraisal).HasColumnName("LiteracyCourseAppraisal").HasMaxLength(256);
            b.Property(x => x.FullName).HasColumnName("FullName").HasMaxLength(256);
            // PointsBalance is stored here and also on each RewardPointsHistory row. This mapping
            // does nothing to keep the two values equal.
            b.Property(x => x.PointsBalance).HasColumnName("PointsBalance");
            b.Property(x => x.AttendingSchool).HasColumnName("AttendingSchool").HasMaxLength(128);
            b.Property(x => x.AvatarId).HasColumnName("AvatarId");
            b.Property(x => x.ProcessState).HasColumnName("ProcessState");
        });

        // The only block without TenantId, HasColumnName or HasMaxLength. Name and MimeType keep
        // EF's default column names and sizes and are not marked required here.
        builder.Entity<AppFileDescriptor>(b =>
        {
            b.ToTable<AppFileDescriptor>("SchoolFileDescriptors");
            b.ConfigureByConvention();

            b.Property(x => x.Name);
            b.Property(x => x.MimeType);
        });

        // Staff limits are tighter than the matching Student limits: PhoneNumber 16 against 32,
        // IDNumber 18 against 32, SerialNumber 32 against 64 and Surname 64 against 128. A
        // 20-character ID number fits a Student row but not a Staff row.
        builder.Entity<Staff>(b =>
        {
            b.ToTable<Staff>("SchoolStaffs");
            b.ConfigureByConvention();

            b.Property(x => x.TenantId).HasColumnName("TenantId");
            b.Property(x => x.Name).HasColumnName("Name").IsRequired().HasMaxLength(128);
            b.Property(x => x.Surname).HasColumnName("Surname").HasMaxLength(64);
            b.Property(x => x.FullName).HasColumnName("FullName").HasMaxLength(64);
            b.Property(x => x.SerialNumber).HasColumnName("SerialNumber").HasMaxLength(32);
            b.Property(x => x.Gender).HasColumnName("Gender");
            b.Property(x => x.PhoneNumber).HasColumnName("PhoneNumber").HasMaxLength(16);
            b.Property(x => x.IDNumber).HasColumnName("IDNumber").HasMaxLength(18);
            b.Property(x => x.OnboardDate).HasColumnName("OnboardDate");
            b.Property(x => x.DepartureDate).HasColumnName("DepartureDate");
            b.Property(x => x.IsQuit).HasColumnName("IsQuit");

            // SetNull means deleting a Job clears JobId on its staff instead of deleting those
            // staff or blocking the delete. This requires JobId to be a nullable column.
            b.HasOne<Job>().WithMany().HasForeignKey(x => x.JobId).OnDelete(DeleteBehavior.SetNull);
        });
    }
}
