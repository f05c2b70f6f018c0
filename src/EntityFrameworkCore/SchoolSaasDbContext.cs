/*
 * Builds an ABP database context that holds the SaaS and payment module entities together,
 * connecting through the SaaS connection-string name and setting the common School table prefix
 * when constructed.
 */
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Payment.EntityFrameworkCore;
using Volo.Saas.EntityFrameworkCore;

namespace Zaltavan.School.EntityFrameworkCore;

[ConnectionStringName(SaasDbProperties.ConnectionStringName)]
public class SchoolSaasDbContext : AbpDbContext<SchoolSaasDbContext>
{

    public SchoolSaasDbContext(DbContextOptions<SchoolSaasDbContext> options)
        : base(options)
    {
        AbpCommonDbProperties.DbTablePrefix = "School";
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);
        // The payment and SaaS mappings share one model, so one migration covers both modules'
        // tables.
        builder.ConfigurePayment();
        builder.ConfigureSaas();
    }
}
