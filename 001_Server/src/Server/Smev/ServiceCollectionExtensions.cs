using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Smev.Server;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Настраивает клиент СМЭВ для этого процесса
    /// </summary>
    public static IServiceCollection UseSmevServer(this IServiceCollection services)
    {
        Slots.SlotHolder032.Initialize();
        Slots.SlotHolder032.Configure();
        return services;
    }

    /// <summary>
    /// Передаёт раздел HostOptions конфигурации в настройки хоста
    /// </summary>
    public static IServiceCollection UseHostedService(this IServiceCollection services, IConfiguration configuration)
        => services.Configure<HostOptions>(configuration.GetSection("HostOptions"));
}
