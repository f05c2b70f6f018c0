using Microsoft.EntityFrameworkCore;
using Volo.Abp.AuditLogging;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zaltavan.School.EntityFrameworkCore;

/// <summary>
/// The connection string is chosen by the audit logging module's name, so audit logs can live in a
/// database of their own.
/// </summary>
[ConnectionStringName(AbpAuditLoggingDbProperties.ConnectionStringName)]
public class SchoolAuditLoggingDbContext : AbpDbContext<SchoolAuditLoggingDbContext>
{
    public SchoolAuditLoggingDbContext(DbContextOptions<SchoolAuditLoggingDbContext> options)
        : base(options)
    {
        AbpCommonDbProperties.DbTablePrefix = "School";
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        builder.ConfigureAuditLogging();
    }
}
