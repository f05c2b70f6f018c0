using Volo.Abp.Modularity;

namespace Zaltavan.School;

/// <summary>
/// The domain layer's module, which the EF Core module depends on.
/// </summary>
public class SchoolDomainModule : AbpModule
{
}
