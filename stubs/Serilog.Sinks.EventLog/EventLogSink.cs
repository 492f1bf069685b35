// Stand-in for the package Serilog.Sinks.EventLog, which is not served: the one member that the server calls.
// Each event, formatted by the template, goes to the Windows event log; where there is none, nothing is written.
using System.Diagnostics;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;

namespace Serilog;

public static class EventLogLoggerConfigurationExtensions
{
    public static LoggerConfiguration EventLog(this LoggerSinkConfiguration sinkConfiguration, string source,
        bool manageEventSource = false, string outputTemplate = "{Message}{NewLine}{Exception}")
    {
        if (OperatingSystem.IsWindows() && manageEventSource && !System.Diagnostics.EventLog.SourceExists(source))
            System.Diagnostics.EventLog.CreateEventSource(source, "Application");
        return sinkConfiguration.Sink(new EventLogSink(source, new MessageTemplateTextFormatter(outputTemplate)));
    }

    private class EventLogSink(string source, MessageTemplateTextFormatter formatter) : ILogEventSink
    {
        public void Emit(LogEvent logEvent)
        {
            if (!OperatingSystem.IsWindows())
                return;
            StringWriter text = new();
            formatter.Format(logEvent, text);
            EventLogEntryType type = logEvent.Level >= LogEventLevel.Error ? EventLogEntryType.Error
                : logEvent.Level == LogEventLevel.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
            System.Diagnostics.EventLog.WriteEntry(source, text.ToString(), type);
        }
    }
}
