namespace Zaltavan.School;

public static class SchoolGlobalFeatureConfigurator
{
    public static void Configure()
    {
        /* Global features of the used modules are enabled or disabled here; none is set yet. */
    }
}
