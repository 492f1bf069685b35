/*
 * Builds and runs the generic host that serves a single-page front end through Kestrel and hosts
 * the Smev server. appsettings.json is read twice: first into a local Configuration object whose
 * Service values give the Kestrel URL and log folders, then by the host for options binding and
 * Serilog. As a Windows service, AppService runs through WindowsLifetimeService; otherwise it is
 * an ordinary hosted service. Logging comes from the Serilog section when one exists, and
 * otherwise from a fixed set of sinks.
 */
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.SpaServices.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.WindowsServices;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Events;
using Smev.Server;
using SmevServices;
using SmevWindowsHost;
using Configuration = Smev.Server.Configuration;

namespace SmevHost;

public class Program
{
    /// <summary>
    /// Blocks the synchronous entry point until the host shuts down. GetResult rethrows the
    /// original exception rather than wrapping it in an AggregateException.
    /// </summary>
    private static void Main(string[] args) => RunHostAsync(args).GetAwaiter().GetResult();

    /// <summary>
    /// Метод, который создаёт и запускает хост, инициализирует все параметры, на которых будет основываться запускаемое приложение
    /// </summary>
    public static async Task RunHostAsync(string[] args)
    {
        // Параметр ContentRootPath нужен для пути к папке с логами
        string ContentRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        // Инициализация конфигурационного файла appsettings.json
        Smev.Server.Configuration SmevConfig = new();
        // This early copy exists because the logging and web host lambdas below need Service
        // values before the host's own options exist. Bind copies the values once, so later edits
        // to the file do not reach it.
        IConfigurationRoot Configuration = BuildConfiguration(new ConfigurationBuilder());
        Configuration.GetSection("Configuration").Bind(SmevConfig);

        await Host.CreateDefaultBuilder()
            // Определяем службу
            .UseWindowsService()
            .ConfigureAppConfiguration((hostingContext, builder) => BuildConfiguration(builder))
            .ConfigureServices((hostContext, services) =>
            {
                services.UseSmevServer();

                // Under the service control manager, AppService is created inside
                // WindowsLifetimeService and driven by its start and stop callbacks instead of
                // being registered as a hosted service.
                if (WindowsServiceHelpers.IsWindowsService())
                    #pragma warning disable CA1416
                    services.AddSingleton<IHostLifetime, WindowsLifetimeService>();
                    #pragma warning restore CA1416
                else
                    services.AddSingleton<IHostedService, AppService>();

                // Устанавливаем логирование
                services.AddLogging(logging => logging.AddSerilog(dispose: true));

                // Здесь необходимо установить новые настройки для сервиса (ВАЖНО)
                services.Configure<Configuration>(hostContext.Configuration.GetSection("Configuration"));

                // Внедряем другие настройки
                services.Configure<Configuration>(hostContext.Configuration.GetSection("Configuration:GetRequest"));
                services.UseHostedService(hostContext.Configuration);

                // RootPath tells the SPA static file provider where the built front end lives,
                // relative to the content root.
                services.AddSpaStaticFiles(configuration => configuration.RootPath = "wwwroot");

                // Внедряем поддержку Web-контроллеров
                services.AddControllers(options => options.EnableEndpointRouting = false);
            })
            .ConfigureLogging((context, logging) =>
            {
                IConfigurationSection serilogSection = context.Configuration.GetSection("Serilog");
                LoggerConfiguration loggerConfiguration = new();

                // A blank path falls back to Logs or Errors. The folder is combined with the
                // executable's directory, so LogPath "Logs" gives <exe dir>/Logs/yyyy-MM-dd/. An
                // absolute LogPath replaces the directory, because Path.Combine returns a rooted
                // second argument as is.
                string InfoLogFolder = string.IsNullOrWhiteSpace(SmevConfig.Service.LogPath) ? "Logs" : SmevConfig.Service.LogPath;
                string ErrorLogFolder = string.IsNullOrWhiteSpace(SmevConfig.Service.ErrorPath) ? "Errors" : SmevConfig.Service.ErrorPath;

                string log;

                // When a Serilog section exists, it alone defines the sinks. The fallback reads
                // the root with the default section name, which is that same absent section, so
                // only the fixed sinks below are added.
                if (serilogSection.Exists())
                {
                    // This reads the root built earlier rather than context.Configuration; both
                    // come from the same file.
                    loggerConfiguration.ReadFrom.Configuration(Configuration, "Serilog");
                    log = "Для логирования используется конфигурационный файл.";
                }
                else
                {
                    loggerConfiguration
                        .ReadFrom.Configuration(Configuration)
                        .WriteTo.Async(sinks =>
                        {
                            // Map keys events by calendar day and creates a dated folder for each
                            // day. With a map limit of 1, only the current day's sink stays open.
                            // Inside each folder, daily rolling inserts the date into Log_.log,
                            // each file is capped at 1073741824 bytes (1 GiB), and 7 files are
                            // kept.
                            sinks.Map(x => new DateTime(x.Timestamp.Year, x.Timestamp.Month, x.Timestamp.Day), (date, wt) => wt.File(Path.Combine(ContentRootPath, InfoLogFolder, $"{date:yyyy-MM-dd}", "Log_.log"),
                                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:t4}] {Message:j}{NewLine}",
                                fileSizeLimitBytes: 1073741824,
                                rollingInterval: RollingInterval.Day,
                                retainedFileCountLimit: 7), 1);

                            sinks.Console(
                                outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}",
                                theme: Serilog.Sinks.SystemConsole.Themes.SystemConsoleTheme.Colored);
                            // This file receives only Error and above, in a single folder without
                            // daily subfolders.
                            sinks.File(Path.Combine(ContentRootPath, ErrorLogFolder, "Errors_.log"),
                                restrictedToMinimumLevel: LogEventLevel.Error,
                                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:t4}] {Message:j}{NewLine}",
                                fileSizeLimitBytes: 1073741824,
                                rollingInterval: RollingInterval.Day,
                                retainedFileCountLimit: 7);
                            // manageEventSource: true lets the sink create the event source when
                            // it is missing.
                            sinks.EventLog("SMEVService App", manageEventSource: true, outputTemplate: "{Message}{NewLine}{Exception}");
                        });
                    log = "Для логирования используются настройки по-умолчанию.";
                }

                // AddSerilog(dispose: true), called without a logger, falls back to this static
                // Log.Logger.
                Log.Logger = loggerConfiguration.CreateLogger();
                Log.Information(log);
                Log.Information($"{WindowsServiceHelpers.IsWindowsService()}");

                // Clearing the default providers makes every message go through Serilog once
                // instead of also through the console and event log providers.
                logging.ClearProviders();
                logging.AddSerilog(Log.Logger);
            })
            // Указываем способ запуска Kestrel
            .ConfigureWebHostDefaults(webBuilder =>
            {
                webBuilder.UseUrls(SmevConfig.Service.KestrelUrl);
                webBuilder.Configure(app =>
                {
                    app.UseStaticFiles();
                    app.UseSpaStaticFiles();
                    // Вместо отображения главной страницы при ошибках страницы (http ошибка 404, 503) мы будем перенаправлять
                    // пользователя на index.html
                    app.UseSpa(config => config.Options.SourcePath = "wwwroot");
                });
                webBuilder.UseKestrel();
            })
            .Build()
            .RunAsync();
    }

    /// <summary>
    /// Файлы конфигурации
    /// </summary>
    public static IConfigurationRoot BuildConfiguration(IConfigurationBuilder builder)
    {
        // The base path is the executable's directory, not the working directory, so the file is
        // still found when running as a Windows service. optional: true lets startup continue
        // without the file, and reloadOnChange refreshes only host-bound options.
        string AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        return builder.SetBasePath(AppPath)
            .AddJsonFile("appsettings.json", true, true).Build();
    }
}
