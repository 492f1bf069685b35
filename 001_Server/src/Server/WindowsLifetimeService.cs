/*
 * Connects AppService to the Windows service control manager. It builds its own AppService from
 * the injected logger and options, then runs StartAsync and StopAsync synchronously inside the
 * service start and stop callbacks, each before the base handler.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.WindowsServices;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Smev.Server;
using SmevServices;

namespace SmevWindowsHost;

public class WindowsLifetimeService : WindowsServiceLifetime
{
    private readonly IHostedService _appService;

    public WindowsLifetimeService(ILogger<AppService> logger, IHostEnvironment environment, IHostApplicationLifetime applicationLifetime, ILoggerFactory loggerFactory, IOptions<HostOptions> optionsAccessor, IOptionsMonitor<Configuration> smevConfig)
        : base(environment, applicationLifetime, loggerFactory, optionsAccessor)
    {
        _appService = new AppService(logger, smevConfig);
    }

    protected override void OnStart(string[] args)
    {
        // Blocking here means the base start handling runs only after Starter.Start has returned.
        _appService.StartAsync(CancellationToken.None).GetAwaiter().GetResult();
        base.OnStart(args);
    }

    protected override void OnStop()
    {
        _appService.StopAsync(CancellationToken.None).GetAwaiter().GetResult();
        base.OnStop();
    }
}
