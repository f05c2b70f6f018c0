/*
 * Registers the School database layer with ABP and Entity Framework Core. The DependsOn list loads
 * the EF Core modules of the framework and of the bundled modules before this one.
 * PreConfigureServices sets up entity extension mappings before any context is registered.
 * ConfigureServices registers the main SchoolDbContext with its repositories, then five
 * module-specific contexts, and last selects SQL Server for all of them unless ABP Studio is
 * analysing the solution.
 */
using EasyAbp.FileManagement.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.BackgroundJobs.EntityFrameworkCore;
using Volo.Abp.BlobStoring.Database.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.SqlServer;
using Volo.Abp.FeatureManagement.EntityFrameworkCore;
using Volo.Abp.Gdpr;
using Volo.Abp.Identity;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.LanguageManagement.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.OpenIddict;
using Volo.Abp.OpenIddict.EntityFrameworkCore;
using Volo.Abp.PermissionManagement.EntityFrameworkCore;
using Volo.Abp.SettingManagement.EntityFrameworkCore;
using Volo.Abp.Studio;
using Volo.Abp.TextTemplateManagement.EntityFrameworkCore;
using Volo.CmsKit.EntityFrameworkCore;
using Volo.Saas.EntityFrameworkCore;
using Volo.Payment.EntityFrameworkCore;

// -------------------------------------------------------------
// Zaltavan: Apply.. Repositories
using Zaltavan.School.Terms;
using Zaltavan.School.Grades;
using Zaltavan.School.Contacts;
using Zaltavan.School.Staffs;
using Zaltavan.School.Classes;
using Zaltavan.School.Students;
using Zaltavan.School.Follows;
using Zaltavan.School.Salaries;
using Zaltavan.School.Schools;
using Zaltavan.School.RewardPoints;
using Zaltavan.School.Referrals;
using Zaltavan.School.Approvals;
using Zaltavan.School.Buildings;
using Zaltavan.School.Rooms;
using Zaltavan.School.Bunks;
using Zaltavan.School.Attachments;
using Zaltavan.School.SchoolGrades;
using Zaltavan.School.Ages;
// -------------------------------------------------------------

namespace Zaltavan.School.EntityFrameworkCore;

/// <summary>
/// ABP configures every module in this list before this one, so their EF Core mappings and services
/// already exist when the School contexts are registered.
/// </summary>
[DependsOn(
    typeof(SchoolDomainModule),
    typeof(AbpPermissionManagementEntityFrameworkCoreModule),
    typeof(AbpSettingManagementEntityFrameworkCoreModule),
    typeof(AbpEntityFrameworkCoreSqlServerModule),
    typeof(AbpBackgroundJobsEntityFrameworkCoreModule),
    typeof(AbpAuditLoggingEntityFrameworkCoreModule),
    typeof(AbpFeatureManagementEntityFrameworkCoreModule),
    typeof(AbpIdentityProEntityFrameworkCoreModule),
    typeof(AbpOpenIddictProEntityFrameworkCoreModule),
    typeof(LanguageManagementEntityFrameworkCoreModule),
    typeof(SaasEntityFrameworkCoreModule),
    typeof(TextTemplateManagementEntityFrameworkCoreModule),
    typeof(AbpGdprEntityFrameworkCoreModule),
    typeof(CmsKitProEntityFrameworkCoreModule),
    typeof(BlobStoringDatabaseEntityFrameworkCoreModule)
    )]
[DependsOn(typeof(FileManagementEntityFrameworkCoreModule))]
public class SchoolEntityFrameworkCoreModule : AbpModule
{
    /// <summary>
    /// PreConfigureServices runs for all modules before any ConfigureServices, so the
    /// extra-property mappings are in place before a DbContext model is built.
    /// </summary>
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        SchoolEfCoreEntityExtensionMappings.Configure();
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Registers the main application context; the lambda decides which repositories the
        // container serves for its entities.
        context.Services.AddAbpDbContext<SchoolDbContext>(options =>
        {
                /* Remove "includeAllEntities: true" to create
                 * default repositories only for aggregate roots */
            options.AddDefaultRepositories(includeAllEntities: true);

            // ------------------------------------------------------
            // Zaltavan: Apply.. Repositories
            options.AddRepository<TermMeasureUnit, EfCoreTermMeasureUnitRepository>();
            // From here on, each AddRepository call ties one entity to the named EF Core
            // repository class instead of the plain default repository, so code that asks for that
            // entity's repository gets this class.
            options.AddRepository<Term, EfCoreTermRepository>();
            options.AddRepository<Grade, EfCoreGradeRepository>();
            options.AddRepository<ContactWay, EfCoreContactWayRepository>();
            options.AddRepository<Job, EfCoreJobRepository>();
            options.AddRepository<Staff, EfCoreStaffRepository>();
            options.AddRepository<Class, EfCoreClassRepository>();
            options.AddRepository<Student, EfCoreStudentRepository>();
            options.AddRepository<ContactPerson, EfCoreContactPersonRepository>();
            options.AddRepository<StudentClass, EfCoreStudentClassRepository>();
            options.AddRepository<ClassStaff, EfCoreClassStaffRepository>();
            options.AddRepository<FollowStatus, EfCoreFollowStatusRepository>();
            options.AddRepository<FollowUpWay, EfCoreFollowUpWayRepository>();
            options.AddRepository<Follow, EfCoreFollowRepository>();
            options.AddRepository<Comment, EfCoreCommentRepository>();
            options.AddRepository<StudentClassHistory, EfCoreStudentClassHistoryRepository>();
            options.AddRepository<Salary, EfCoreSalaryRepository>();
            options.AddRepository<PayItem, EfCorePayItemRepository>();
            options.AddRepository<PayUnitCategory, EfCorePayUnitCategoryRepository>();
            options.AddRepository<PayUnit, EfCorePayUnitRepository>();
            options.AddRepository<PayStructure, EfCorePayStructureRepository>();
            options.AddRepository<PayStructurePayUnit, EfCorePayStructurePayUnitRepository>();
            options.AddRepository<SchoolUnit, EfCoreSchoolUnitRepository>();
            options.AddRepository<RewardPointsHistory, EfCoreRewardPointsHistoryRepository>();
            options.AddRepository<Referral, EfCoreReferralRepository>();
            options.AddRepository<ReferralCategory, EfCoreReferralCategoryRepository>();
            options.AddRepository<ReferralSettlement, EfCoreReferralSettlementRepository>();
            options.AddRepository<ReferralSettlementNote, EfCoreReferralSettlementNoteRepository>();
            options.AddRepository<Leave, EfCoreLeaveRepository>();
            options.AddRepository<LeaveChange, EfCoreLeaveChangeRepository>();
            options.AddRepository<Approver, EfCoreApproverRepository>();
            options.AddRepository<LeaveSchool, EfCoreLeaveSchoolRepository>();
            options.AddRepository<ApprovalRecord, EfCoreApprovalRecordRepository>();
            options.AddRepository<ClassCategory, EfCoreClassCategoryRepository>();
            options.AddRepository<Class, EfCoreClassRepository>();
            options.AddRepository<Building, EfCoreBuildingRepository>();
            options.AddRepository<Room, EfCoreRoomRepository>();
            options.AddRepository<Bunk, EfCoreBunkRepository>();
            options.AddRepository<StaffAnnualCost, EfCoreStaffAnnualCostRepository>();
            options.AddRepository<StaffPayStructure, EfCoreStaffPayStructureRepository>();
            options.AddRepository<Salary, EfCoreSalaryRepository>();
            options.AddRepository<Attachment, EfCoreAttachmentRepository>();
            options.AddRepository<SchoolGrade, EfCoreSchoolGradeRepository>();
            options.AddRepository<Age, EfCoreAgeRepository>();
            // ------------------------------------------------------

        });

        // Each module context below is registered on its own and picks its database through the
        // connection-string name on its class, as SchoolIdentityDbContext and
        // SchoolOpenIddictDbContext show.
        context.Services.AddAbpDbContext<SchoolAuditLoggingDbContext>();

        context.Services.AddAbpDbContext<SchoolIdentityDbContext>();

        context.Services.AddAbpDbContext<SchoolOpenIddictDbContext>();

        context.Services.AddAbpDbContext<SchoolPermissionDbContext>();

        context.Services.AddAbpDbContext<SchoolSaasDbContext>();

        // In ABP Studio analyze mode the method stops here, so every context is registered but no
        // database provider is set.
        if (AbpStudioAnalyzeHelper.IsInAnalyzeMode)
        {
            return;
        }

        // Setting the provider on AbpDbContextOptions applies SQL Server to every ABP context
        // registered above, not only SchoolDbContext.
        Configure<AbpDbContextOptions>(options =>
        {
                /* The main point to change your DBMS. */
            options.UseSqlServer();
        });

    }
}
