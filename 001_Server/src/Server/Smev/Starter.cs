/*
 * Polls SMEV on a background task. Start launches a loop that waits Interval seconds on the
 * cancellation token, then calls Receive with the current options, so edits to the settings apply
 * on the next pass. Receive builds a fresh client for each pass, asks for one request matching the
 * configured type, namespace and signer, logs it and sends a positive acknowledgement. Errors are
 * logged and the loop goes on. Stop blocks until the loop ends, which happens only after the
 * constructor's token is cancelled.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using VCLib.Smev;
using VCLib.Smev.Interfaces;

namespace Smev.Server;

/// <summary>
/// Цикл GetRequest: пока не отменён токен, каждые Interval секунд запрашивает у СМЭВ запрос
/// настроенного типа, логирует полученный запрос и подтверждает его
/// </summary>
public class Starter
{
    private readonly IOptionsMonitor<Configuration> _smevConfig;
    private readonly ILogger _logger;
    private readonly CancellationToken _cancellationToken;
    /// <summary>
    /// A completed task by default, so Stop before Start returns at once.
    /// </summary>
    private Task _cycle = Task.CompletedTask;

    public Starter(IOptionsMonitor<Configuration> smevConfig, ILogger logger, CancellationToken cancellationToken)
    {
        _smevConfig = smevConfig;
        _logger = logger;
        _cancellationToken = cancellationToken;
    }

    /// <summary>
    /// Запускает цикл и сразу возвращает управление
    /// </summary>
    public void Start()
    {
        _cycle = Task.Run(() =>
        {
            // WaitOne returns true on cancellation, ending the loop, and false on timeout, which
            // triggers a poll; with Interval 10 the first request goes out about 10 seconds after
            // Start.
            while (!_cancellationToken.WaitHandle.WaitOne(TimeSpan.FromSeconds(_smevConfig.CurrentValue.Interval)))
                Receive(_smevConfig.CurrentValue);
        });
    }

    /// <summary>
    /// Дожидается окончания цикла
    /// </summary>
    public void Stop(CancellationToken cancellationToken) => _cycle.Wait();

    private void Receive(Configuration config)
    {
        try
        {
            using SmevClient clientWrapper = new(config.Version);
            ISMEVMessageExchangePortTypeClient wsClient = clientWrapper.CreateClient();
            IMessageTypeSelector selector = clientWrapper.CreateMessageTypeSelector();
            selector.SetMessageType(config.MessageType);
            selector.SetNamespaceURI(config.NamespaceURI);
            selector.SetSignedBy(config.SignedBy);
            selector.SetTimestamp(DateTime.Now);

            IGetRequestResponseRequestMessage response = wsClient.GetRequestResponse(selector, null);
            // A null response means nothing was returned, so no acknowledgement is sent.
            if (response == null)
                return;

            IMessageMetadata metadata = response.getRequest().GetResponseMetadata();
            _logger.LogInformation("Получен запрос {MessageId} типа {MessageType}: {Xml}", metadata.getMessageId(), metadata.getMessageType(),
                response.getRequest().getSenderProvidedRequestData().getMessagePrimaryContent()?.OuterXml);

            IAckTargetMessage ack = clientWrapper.CreateAckTargetMessage();
            ack.setPositiveProcessingResult(true);
            ack.SetSignedBy(config.SignedBy);
            ack.SetMessageId(metadata.getMessageId());
            wsClient.SendAck(ack, null);
            _logger.LogInformation("Получение запроса {MessageId} подтверждено", metadata.getMessageId());
        }
        catch (Exception ex)
        {
            // Only the message is logged; the next pass still runs after Interval.
            _logger.LogError("Ошибка обмена со СМЭВ: {Error}", ex.Message);
        }
    }
}
