namespace Zaltavan.School;

public static class SchoolModuleExtensionConfigurator
{
    public static void Configure()
    {
        /* Extra properties of the used modules' entities are defined here; none is defined yet. */
    }
}
