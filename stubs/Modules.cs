// Stand-ins for the framework modules that no registry here serves (permission, setting, feature,
// background jobs, audit logging, identity, OpenIddict, language, SaaS, payment, text template,
// GDPR, CMS kit, blob storing and file management). Each gives the module class that [DependsOn]
// names, the *DbProperties that the contexts read, and a Configure*() that maps none of the
// module's own tables: those modules (sign-in, billing, CMS and the rest) are not rebuilt here.
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.PermissionManagement.EntityFrameworkCore
{
    /// <summary>
    /// ABP's module classes register their module's DbContext and repositories. This one, like
    /// every module class in this file, has an empty body.
    /// </summary>
    public class AbpPermissionManagementEntityFrameworkCoreModule : AbpModule { }

    public static class AbpPermissionManagementDbProperties
    {
        public const string ConnectionStringName = "AbpPermissionManagement";
    }

    public static class PermissionManagementDbContextModelBuilderExtensions
    {
        public static void ConfigurePermissionManagement(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.SettingManagement.EntityFrameworkCore
{
    public class AbpSettingManagementEntityFrameworkCoreModule : AbpModule { }

    public static class SettingManagementDbContextModelBuilderExtensions
    {
        public static void ConfigureSettingManagement(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.FeatureManagement.EntityFrameworkCore
{
    public class AbpFeatureManagementEntityFrameworkCoreModule : AbpModule { }

    public static class FeatureManagementDbContextModelCreatingExtensions
    {
        public static void ConfigureFeatureManagement(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.BackgroundJobs.EntityFrameworkCore
{
    public class AbpBackgroundJobsEntityFrameworkCoreModule : AbpModule { }

    public static class BackgroundJobsDbContextModelCreatingExtensions
    {
        public static void ConfigureBackgroundJobs(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.AuditLogging
{
    public static class AbpAuditLoggingDbProperties
    {
        public const string ConnectionStringName = "AbpAuditLogging";
    }
}

namespace Volo.Abp.AuditLogging.EntityFrameworkCore
{
    public class AbpAuditLoggingEntityFrameworkCoreModule : AbpModule { }

    public static class AbpAuditLoggingDbContextModelBuilderExtensions
    {
        public static void ConfigureAuditLogging(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.Identity
{
    public static class AbpIdentityDbProperties
    {
        public static string DbTablePrefix { get; set; } = "Abp";

        public const string ConnectionStringName = "AbpIdentity";
    }
}

namespace Volo.Abp.Identity.EntityFrameworkCore
{
    public class AbpIdentityProEntityFrameworkCoreModule : AbpModule { }

    public static class IdentityProDbContextModelBuilderExtensions
    {
        public static void ConfigureIdentityPro(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.OpenIddict
{
    public static class AbpOpenIddictDbProperties
    {
        public const string ConnectionStringName = "AbpOpenIddict";
    }
}

namespace Volo.Abp.OpenIddict.EntityFrameworkCore
{
    public class AbpOpenIddictProEntityFrameworkCoreModule : AbpModule { }

    public static class OpenIddictProDbContextModelBuilderExtensions
    {
        public static void ConfigureOpenIddictPro(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.LanguageManagement.EntityFrameworkCore
{
    public class LanguageManagementEntityFrameworkCoreModule : AbpModule { }

    public static class LanguageManagementDbContextModelBuilderExtensions
    {
        public static void ConfigureLanguageManagement(this ModelBuilder builder) { }
    }
}

namespace Volo.Saas.EntityFrameworkCore
{
    public class SaasEntityFrameworkCoreModule : AbpModule { }

    public static class SaasDbProperties
    {
        public const string ConnectionStringName = "Saas";
    }

    public static class SaasDbContextModelCreatingExtensions
    {
        public static void ConfigureSaas(this ModelBuilder builder) { }
    }
}

namespace Volo.Payment.EntityFrameworkCore
{
    public static class PaymentDbContextModelCreatingExtensions
    {
        public static void ConfigurePayment(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.TextTemplateManagement
{
    public static class TextTemplateManagementDbProperties
    {
        public static string DbTablePrefix { get; set; } = "Abp";
    }
}

namespace Volo.Abp.TextTemplateManagement.EntityFrameworkCore
{
    public class TextTemplateManagementEntityFrameworkCoreModule : AbpModule { }

    public static class TextTemplateManagementDbContextModelCreatingExtensions
    {
        public static void ConfigureTextTemplateManagement(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.Gdpr
{
    public class AbpGdprEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.Gdpr.EntityFrameworkCore
{
    public static class GdprDbContextModelCreatingExtensions
    {
        public static void ConfigureGdpr(this ModelBuilder builder) { }
    }
}

namespace Volo.CmsKit.EntityFrameworkCore
{
    public class CmsKitProEntityFrameworkCoreModule : AbpModule { }

    public static class CmsKitDbContextModelCreatingExtensions
    {
        public static void ConfigureCmsKit(this ModelBuilder builder) { }

        public static void ConfigureCmsKitPro(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.BlobStoring.Database.EntityFrameworkCore
{
    public class BlobStoringDatabaseEntityFrameworkCoreModule : AbpModule { }

    public static class BlobStoringDbContextModelCreatingExtensions
    {
        public static void ConfigureBlobStoring(this ModelBuilder builder) { }
    }
}

namespace EasyAbp.FileManagement
{
    public static class FileManagementDbProperties
    {
        public static string DbTablePrefix { get; set; } = "EasyAbpFileManagement";
    }
}

namespace EasyAbp.FileManagement.EntityFrameworkCore
{
    public class FileManagementEntityFrameworkCoreModule : AbpModule { }

    public static class FileManagementDbContextModelCreatingExtensions
    {
        public static void ConfigureFileManagement(this ModelBuilder builder) { }
    }
}
