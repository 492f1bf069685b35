using System.Xml;
using Microsoft.Extensions.DependencyInjection;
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
    private static readonly string Store = Path.Combine(Path.GetTempPath(), "smev-server-test-" + Guid.NewGuid());

    static ServerTests() => Environment.SetEnvironmentVariable("SMEV_STORE", Store);

    [Fact]
    public async Task Host_ServesPage_Logs_ReceivesAndAcknowledgesRequest()
    {
        _ = Task.Run(() => Program.RunHostAsync([]));
        using HttpClient http = new() { BaseAddress = new Uri("http://127.0.0.1:5080") };
        string page = await Eventually(() => http.GetStringAsync("/"));
        Assert.Contains("<title>Служба СМЭВ</title>", page);
        Assert.Equal(page, await http.GetStringAsync("/no/such/page"));

        string messageId = Send("<InputData xmlns=\"http://ffoms.ru/GetInsuredRenderedMedicalServices/1.0.0\"><Snils>1</Snils></InputData>");
        string logFolder = Path.Combine(AppContext.BaseDirectory, "Logs", DateTime.Now.ToString("yyyy-MM-dd"));
        string log = await Eventually(async () =>
        {
            using StreamReader reader = new(new FileStream(Directory.GetFiles(logFolder, "Log_*.log").Single(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            string text = await reader.ReadToEndAsync();
            return text.Contains($"Получение запроса \"{messageId}\" подтверждено") ? text : throw new Exception(text);
        });
        Assert.Contains($"Получен запрос \"{messageId}\" типа \"REQUEST\": \"<InputData", log);
        Assert.Contains("<Snils>1</Snils>", log);
        Assert.Empty(Directory.GetFiles(Store, "*", SearchOption.AllDirectories));
    }

    [Fact]
    public async Task AppService_StopAsync_EndsTheCycle()
    {
        new ServiceCollection().UseSmevServer();
        IOptionsMonitor<Configuration> options = new ServiceCollection()
            .Configure<Configuration>(c => (c.Version, c.MessageType, c.NamespaceURI, c.Interval) = ("3.1.2", "StopCheck", "urn:stop", 1))
            .BuildServiceProvider().GetRequiredService<IOptionsMonitor<Configuration>>();
        AppService service = new(NullLogger<AppService>.Instance, options);
        await service.StartAsync(CancellationToken.None);

        Send("<StopCheck xmlns=\"urn:stop\"/>");
        await Eventually(() => Task.FromResult(Directory.GetFiles(Store, "*", SearchOption.AllDirectories).Length == 0 ? 0 : throw new Exception()));

        await service.StopAsync(CancellationToken.None);
        Send("<StopCheck xmlns=\"urn:stop\"/>");
        await Task.Delay(3000);
        Assert.Single(Directory.GetFiles(Path.Combine(Store, "requests")));
    }

    private static string Send(string xml)
    {
        using SmevClient client = new("3.1.1");
        ISenderProvidedRequestData request = client.CreateSenderProvidedRequestData();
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
        for (int i = 0; ; i++)
        {
            try { return await attempt(); }
            catch when (i < 100) { await Task.Delay(200); }
        }
    }
}
