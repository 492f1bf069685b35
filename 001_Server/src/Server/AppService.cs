/*
 * Adapts a Starter to the generic host's start and stop calls. The constructor builds the Starter
 * from the options monitor, the logger and a token from a cancellation source that this class
 * owns. StartAsync runs Starter.Start on a pool thread and then tells systemd the service is
 * ready. StopAsync cancels that shared source, tells systemd the service is stopping and calls
 * Starter.Stop, passing the same token, which is by then already cancelled.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Systemd;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Smev.Server;

namespace SmevServices;

public class AppService : IHostedService, IDisposable
{
    private readonly ILogger _logger;
    private readonly IOptionsMonitor<Configuration> _smevConfig;
    private Starter _starter;
    private readonly ISystemdNotifier _systemdNotifier;
    /// <summary>
    /// Its token goes to the Starter at construction and again to Stop, so a single Cancel reaches
    /// both.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource = new();

    public AppService(ILogger<AppService> logger, IOptionsMonitor<Configuration> smevConfig)
    {
        _logger = logger;
        _logger.LogInformation("Инициализировался {AppService}", GetType());
        _smevConfig = smevConfig;
        _systemdNotifier = new SystemdNotifier();
        _starter = new Starter(_smevConfig, _logger, _cancellationTokenSource.Token);
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        try
        {
            if (_logger == null)
            {
                _logger.LogInformation("{AppService} не будет запущен, проверьте наличие конфигурационного файла", GetType());
                _cancellationTokenSource.Cancel();
            }

            // Start is synchronous, so Task.Run moves it to a pool thread. Readiness is sent and
            // logged only after it returns, and any exception it throws is logged and rethrown by
            // the catch below.
            await Task.Run(_starter.Start);

            // Сообщаем systemd о готовности службы
            _systemdNotifier.Notify(ServiceState.Ready);
            _logger.LogInformation("{AppService} запущен", GetType());
        }
        catch (Exception ex)
        {
            _logger.LogError($"{ex}");
            throw;
        }
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        try
        {
            _cancellationTokenSource.Cancel();

            if (_starter != null)
            {
                _logger.LogInformation("{AppService} остановлен", GetType());
                _systemdNotifier.Notify(ServiceState.Stopping);
                await Task.Run(StopStarter);
            }
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation("Служба остановлена");
        }
    }

    public void Dispose()
    {
        // The check skips a second Cancel when StopAsync has already cancelled the source.
        if (!_cancellationTokenSource.IsCancellationRequested)
            _cancellationTokenSource.Cancel();
    }

    private void StopStarter()
    {
        _starter.Stop(_cancellationTokenSource.Token);
    }
}
