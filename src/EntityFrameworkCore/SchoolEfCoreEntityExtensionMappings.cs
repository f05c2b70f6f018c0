using Volo.Abp.Threading;

namespace Zaltavan.School.EntityFrameworkCore;

/// <summary>
/// Holds EF Core mapping setup that must run before any DbContext model is built, both at
/// application start and from design-time factories.
/// </summary>
public static class SchoolEfCoreEntityExtensionMappings
{
    /// <summary>
    /// Static runner shared by every caller, so the mapping body executes at most once per process.
    /// </summary>
    private static readonly OneTimeRunner OneTimeRunner = new OneTimeRunner();

    public static void Configure()
    {
        // These two configurators run on every call, outside the one-time guard, so they are
        // invoked again each time Configure is called.
        SchoolGlobalFeatureConfigurator.Configure();
        SchoolModuleExtensionConfigurator.Configure();

        // Repeated calls from the module and the design-time factories are absorbed here; only the
        // first call runs this body.
        OneTimeRunner.Run(() =>
        {
            /* You can configure extra properties for the
             * entities defined in the modules used by your application.
             *
             * This class can be used to map these extra properties to table fields in the database.
             *
             * USE THIS CLASS ONLY TO CONFIGURE EF CORE RELATED MAPPING.
             * USE SchoolModuleExtensionConfigurator CLASS (in the Domain.Shared project)
             * FOR A HIGH LEVEL API TO DEFINE EXTRA PROPERTIES TO ENTITIES OF THE USED MODULES
             *
             * See the documentation for more:
             * https://docs.abp.io/en/abp/latest/Customizing-Application-Modules-Extending-Entities
             */
        });
    }
}
