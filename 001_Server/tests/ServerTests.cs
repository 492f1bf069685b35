/*
 * Tests run the server's host and its AppService against a message folder of their own. The static
 * constructor points SMEV_STORE at a fresh temp folder before any test runs. Send puts a request
 * into that folder through an SmevClient, and InStore looks for any file whose path holds its
 * message id. The service polls on an interval, so each check goes through Eventually, which
 * repeats a failing attempt. Options sets up the store for the process through UseSmevServer
 * before it builds the service's settings.
 */
using System.Collections.Concurrent;
using System.Xml;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Smev.Server;
using SmevHost;
using SmevServices;
using VCLib.Smev;
using VCLib.Smev.Interfaces;
using Xunit;
using Configuration = Smev.Server.Configuration;

namespace Server.Tests;

// The host as Program starts it with appsettings.json, on a store of its own
public class ServerTests
{
    /// <summary>
    /// A new GUID per run keeps these tests apart from other runs and from the default smev-store
    /// folder.
    /// </summary>
    private static readonly string Store = Path.Combine(Path.GetTempPath(), "smev-server-test-" + Guid.NewGuid());

    /// <summary>
    /// SlotHolder032.Initialize reads SMEV_STORE when it runs, so the variable has to be set before
    /// anything calls UseSmevServer.
    /// </summary>
    static ServerTests() => Environment.SetEnvironmentVariable("SMEV_STORE", Store);

    [Fact]
    public async Task Host_ServesPage_Logs_ReceivesAndAcknowledgesRequest()
    {
        // The host is started without being awaited and is never stopped. The page polls below are
        // what wait for it to come up.
        _ = Task.Run(() => Program.RunHostAsync([]));
        using HttpClient http = new() { BaseAddress = new Uri("http://127.0.0.1:5080") };
        // Eventually keeps retrying until the host listens on port 5080.
        string page = await Eventually(() => http.GetStringAsync("/"));
        Assert.Contains("<title>Служба СМЭВ</title>", page);
        // An unknown path is expected to return the same page as the root.
        Assert.Equal(page, await http.GetStringAsync("/no/such/page"));

        string messageId = Send("<InputData xmlns=\"http://ffoms.ru/GetInsuredRenderedMedicalServices/1.0.0\"><Snils>1</Snils></InputData>");
        string logFolder = Path.Combine(AppContext.BaseDirectory, "Logs", DateTime.Now.ToString("yyyy-MM-dd"));
        // Throwing the log text makes Eventually try again. After the last attempt, that text
        // shows in the failure.
        string log = await Eventually(async () =>
        {
            using StreamReader reader = new(new FileStream(Directory.GetFiles(logFolder, "Log_*.log").Single(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            string text = await reader.ReadToEndAsync();
            return text.Contains($"Получение запроса \"{messageId}\" подтверждено") ? text : throw new Exception(text);
        });
        Assert.Contains($"Получен запрос \"{messageId}\" типа \"REQUEST\": \"<InputData", log);
        Assert.Contains("<Snils>1</Snils>", log);
        // Once the request is acknowledged, SendAck has deleted its file from taken/, so no box
        // holds it any more.
        Assert.False(InStore(messageId));
        // The day's log collects every run, so only the text from this run's last startup line is
        // checked. The assertion below then requires that AppService started exactly once in it.
        string thisRun = log[log.LastIndexOf("Для логирования используются настройки по-умолчанию.")..];
        Assert.Single(thisRun.Split("AppService\" запущен").Skip(1));
    }

    [Fact]
    public async Task AppService_StopAsync_EndsTheCycle()
    {
        AppService service = new(NullLogger<AppService>.Instance, Options("3.1.2"));
        await service.StartAsync(CancellationToken.None);

        string received = Send("<StopCheck xmlns=\"urn:stop\"/>");
        // InStore turning false means the service has taken the request and acknowledged it.
        await Eventually(() => Task.FromResult(InStore(received) ? throw new Exception() : 0));

        await service.StopAsync(CancellationToken.None);
        string left = Send("<StopCheck xmlns=\"urn:stop\"/>");
        // With an interval of 1 second, a running cycle would take the request within 3 seconds.
        // It must still be in the store afterwards.
        await Task.Delay(3000);
        Assert.True(InStore(left));
    }

    [Fact]
    public async Task AppService_LogsAFailedCallAndGoesOn()
    {
        ErrorLogger logger = new();
        // Version "2.0" is expected to make every call fail. At least two logged errors show that
        // the cycle goes on after a failure.
        AppService service = new(logger, Options("2.0"));
        await service.StartAsync(CancellationToken.None);
        await Eventually(() => Task.FromResult(logger.Errors.Count >= 2 ? 0 : throw new Exception()));
        await service.StopAsync(CancellationToken.None);
        Assert.Contains("2.0", logger.Errors.First());
    }

    [Fact]
    public async Task AppService_StartFailure_ReachesTheHost()
    {
        // The variable is set only around the constructor and cleared before StartAsync. A socket
        // path that does not exist is expected to make the start throw.
        Environment.SetEnvironmentVariable("NOTIFY_SOCKET", Path.Combine(Store, "no-such-socket"));
        using AppService service = new(NullLogger<AppService>.Instance, Options("3.1.2"));
        Environment.SetEnvironmentVariable("NOTIFY_SOCKET", null);
        await Assert.ThrowsAnyAsync<Exception>(() => service.StartAsync(CancellationToken.None));
    }

    private static IOptionsMonitor<Configuration> Options(string version)
    {
        // This collection is discarded. The call is made only so that Initialize and Configure
        // prepare the store for this process.
        new ServiceCollection().UseSmevServer();
        // Only StopCheck roots in urn:stop match this selector. The InputData request sent by the
        // host test is therefore never taken by these services.
        return new ServiceCollection()
            .Configure<Configuration>(c => (c.Version, c.MessageType, c.NamespaceURI, c.Interval) = (version, "StopCheck", "urn:stop", 1))
            .BuildServiceProvider().GetRequiredService<IOptionsMonitor<Configuration>>();
    }

    /// <summary>
    /// This logger keeps the formatted text of Error entries only. It uses a ConcurrentQueue
    /// because the service logs from its own task while the test reads the queue.
    /// </summary>
    private class ErrorLogger : ILogger<AppService>
    {
        public readonly ConcurrentQueue<string> Errors = new();

        public IDisposable BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (logLevel == LogLevel.Error)
                Errors.Enqueue(formatter(state, exception));
        }
    }

    /// <summary>
    /// A queued request is named ticks_id.xml and a taken one id.xml, so a search on the id through
    /// all boxes finds it in either.
    /// </summary>
    private static bool InStore(string messageId) => Directory.GetFiles(Store, "*", SearchOption.AllDirectories).Any(f => f.Contains(messageId));

    private static string Send(string xml)
    {
        using SmevClient client = new("3.1.1");
        ISenderProvidedRequestData request = client.CreateSenderProvidedRequestData();
        // The time-based GUID serves as the message id that InStore and the log assertions look
        // for.
        string messageId = Utility.GenerateTimeBasedGuid(DateTime.Now).ToString();
        request.SetMessageID(messageId);
        XmlDocument document = new();
        document.LoadXml(xml);
        request.setMessagePrimaryContent(document.DocumentElement);
        client.CreateClient().SendRequest(request, null, null, null, out _);
        return messageId;
    }

    // Tries again for up to 20 seconds
    private static async Task<T> Eventually<T>(Func<Task<T>> attempt)
    {
        // Attempts with i from 0 to 99 are retried after 200 ms. The attempt at i = 100 lets its
        // exception through, so there are 101 tries in all.
        for (int i = 0; ; i++)
        {
            try { return await attempt(); }
            catch when (i < 100) { await Task.Delay(200); }
        }
    }
}
