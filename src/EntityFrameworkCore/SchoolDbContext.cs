/*
 * Defines the Entity Framework Core context that maps the school's own entities, several framework
 * and commercial modules, and the event inbox and outbox into one database. The constructor sets
 * static table-name prefixes. OnModelCreating then applies the base conventions, each module's
 * mapping and the school mapping, and finally maps AppUser onto the identity user table. Because
 * the prefixes are static, they apply to every context in the process, not just one instance.
 */
using Volo.Abp.BackgroundJobs.EntityFrameworkCore;
using Volo.Abp.BlobStoring.Database.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using EasyAbp.FileManagement;
using EasyAbp.FileManagement.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.SettingManagement.EntityFrameworkCore;
using Volo.Abp.FeatureManagement.EntityFrameworkCore;
using Volo.Abp.TextTemplateManagement;
using Volo.Abp.TextTemplateManagement.EntityFrameworkCore;
using Volo.Saas.EntityFrameworkCore;
using Volo.Payment.EntityFrameworkCore;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.LanguageManagement.EntityFrameworkCore;
using Volo.Abp.Gdpr;
using Volo.Abp.Gdpr.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.DistributedEvents;
using Volo.CmsKit.EntityFrameworkCore;
using Zaltavan.School.Terms;
using Zaltavan.School.Salaries;
using Zaltavan.School.Students;
using Zaltavan.School.Follows;
using Zaltavan.School.Classes;
using Zaltavan.School.Contacts;
using Zaltavan.School.Staffs;
using Zaltavan.School.Schools;
using Zaltavan.School.Approvals;
using Zaltavan.School.Bunks;
using Zaltavan.School.Rooms;
using Zaltavan.School.Buildings;
using Zaltavan.School.Attachments;
using Zaltavan.School.AppFileDescriptors;
using Zaltavan.School.Grades;
using Zaltavan.School.RewardPoints;
using Zaltavan.School.Referrals;
using Zaltavan.School.Ages;
using Zaltavan.School.SchoolGrades;
using Zaltavan.School.Users;
using Volo.Abp.Identity;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zaltavan.School.EntityFrameworkCore;

/// <summary>
/// The connection is resolved by the name "Default", the same key the design-time factory reads
/// from configuration, so the two must stay in step.
/// </summary>
[ConnectionStringName("Default")]
public class SchoolDbContext : AbpDbContext<SchoolDbContext>, IHasEventInbox, IHasEventOutbox
{
    /// <summary>
    /// These two sets fulfil the IHasEventInbox and IHasEventOutbox contracts on the class, and
    /// ConfigureEventInbox and ConfigureEventOutbox below map their tables, so the properties,
    /// interfaces and calls belong together.
    /// </summary>
    public DbSet<IncomingEventRecord> IncomingEvents { get; set; }
    public DbSet<OutgoingEventRecord> OutgoingEvents { get; set; }
    /* Add DbSet properties for your Aggregate Roots / Entities here. */
    public DbSet<Term> Terms { get; set; } //学期
    public DbSet<TermMeasureUnit> TermMeasureUnits { get; set; } //学期中的计量单位

    public DbSet<PayStructurePayUnit> PayStructurePayUnits { get; set; } //薪酬模版--计算单位
    public DbSet<PayStructure> PayStructures { get; set; } //薪酬结构
    public DbSet<PayUnit> PayUnits { get; set; } //计算单位
    public DbSet<PayUnitCategory> PayUnitCategories { get; set; } //计算单位类别
    public DbSet<PayItem> PayItems { get; set; } //薪酬项目
    public DbSet<Salary> Salaries { get; set; } //薪资详情

    public DbSet<StudentClassHistory> StudentClassHistories { get; set; } //分班历史
    public DbSet<Comment> Comments { get; set; } //评论
    public DbSet<Follow> Follows { get; set; } //跟进
    public DbSet<FollowUpWay> FollowUpWays { get; set; } //跟进方式
    public DbSet<FollowStatus> FollowStatuses { get; set; } //跟进状态
    public DbSet<ClassStaff> ClassStaffs { get; set; } //班子
    public DbSet<StudentClass> StudentClasses { get; set; }//班级学生聚合表
    public DbSet<ContactPerson> ContactPersons { get; set; } //联系人
    public DbSet<Student> Students { get; set; } //学员
    public DbSet<Class> Classes { get; set; } //班级
    public DbSet<ClassCategory> ClassCategories { get; set; } //班级类别
    public DbSet<Staff> Staffs { get; set; } //员工
    public DbSet<Job> Jobs { get; set; } //职责
    public DbSet<ContactWay> ContactWays { get; set; } //联络方式
    public DbSet<Grade> Grades { get; set; } //年级
    public DbSet<SchoolUnit> SchoolUnits { get; set; } //校区
    public DbSet<RewardPointsHistory> RewardPointsHistories { get; set; } //奖励积分记录
    public DbSet<ReferralSettlementNote> ReferralSettlementNotes { get; set; } //转介绍备注
    public DbSet<ReferralSettlement> ReferralSettlements { get; set; } //转介绍结算
    public DbSet<Referral> Referrals { get; set; } //转介绍
    public DbSet<ReferralCategory> ReferralCategories { get; set; } //转介绍类别

    public DbSet<Approver> Approvers { get; set; } //审核人
    public DbSet<LeaveChange> LeaveChanges { get; set; } //请假变更
    public DbSet<Leave> Leaves { get; set; } //请假
    public DbSet<LeaveSchool> LeaveSchools { get; set; } //校区缺勤统计表
    public DbSet<ApprovalRecord> ApprovalRecords { get; set; } //审核记录
    public DbSet<Bunk> Bunks { get; set; } //宿舍
    public DbSet<Room> Rooms { get; set; } //教室
    public DbSet<Building> Buildings { get; set; } //楼层
    public DbSet<StaffPayStructure> StaffPayStructures { get; set; } //员工薪酬结构
    public DbSet<StaffAnnualCost> StaffAnnualCosts { get; set; } //员工年计簿
    public DbSet<Attachment> Attachments { get; set; }
    public DbSet<AppFileDescriptor> AppFileDescriptors { get; set; }
    public DbSet<Age> Ages { get; set; } //年龄段
    public DbSet<SchoolGrade> SchoolGrades { get; set; } //关联校区年级
    public DbSet<AppUser> AppUsers { get; set; }

    public SchoolDbContext(DbContextOptions<SchoolDbContext> options)
        : base(options)
    {
        // These are static properties, so assigning them here changes table names process-wide. It
        // takes effect before EF Core builds the model, which happens on first use after
        // construction.
        AbpCommonDbProperties.DbTablePrefix = "School";
        TextTemplateManagementDbProperties.DbTablePrefix = "School";
        FileManagementDbProperties.DbTablePrefix = "FileMan";
        // Identity gets its own prefix, separate from the common one, so with these values the
        // shared user table mapped below is named SRPUsers.
        Volo.Abp.Identity.AbpIdentityDbProperties.DbTablePrefix = "SRP";
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // Base configuration runs first so the module and school mappings that follow are layered
        // on top of the framework's conventions.
        base.OnModelCreating(builder);

        /* Include modules to your migration db context */

        builder.ConfigureSettingManagement();
        builder.ConfigureBackgroundJobs();
        builder.ConfigureFeatureManagement();
        builder.ConfigureLanguageManagement();
        builder.ConfigurePayment();
        builder.ConfigureTextTemplateManagement();
        builder.ConfigureGdpr();
        builder.ConfigureEventInbox();
        builder.ConfigureEventOutbox();
        builder.ConfigureCmsKit();
        builder.ConfigureCmsKitPro();
        // Blob storing and file management are mapped last among the modules, and the file
        // management prefix was set to FileMan in the constructor.
        builder.ConfigureBlobStoring();
        builder.ConfigureFileManagement();

        /* Configure your own tables/entities inside here */
        builder.ConfigureSchool();

        // The application's users share the identity module's user table.
        builder.Entity<AppUser>(b =>
        {
            // The table name reads the prefix assigned in the constructor, so with "SRP" this
            // resolves to SRPUsers. AppUser therefore shares the identity module's user table
            // instead of getting its own, and any property added to it needs a matching column
            // there.
            b.ToTable(AbpIdentityDbProperties.DbTablePrefix + "Users");
            // Applies ABP's conventional mappings for the standard interfaces AppUser implements,
            // in addition to the table name set above.
            b.ConfigureByConvention();
        });
    }
}
