namespace Smev.Server;

/// <summary>
/// Настройки из раздела Configuration файла appsettings.json; параметры GetRequest
/// привязываются к этому же классу из раздела Configuration:GetRequest
/// </summary>
public class Configuration
{
    public ServiceConfiguration Service { get; set; } = new();

    /// <summary>
    /// Версия взаимодействия СМЭВ (3.1.1, 3.1.2, 3.1.3)
    /// </summary>
    public string Version { get; set; }

    /// <summary>
    /// Локальное имя корневого элемента запрашиваемых запросов
    /// </summary>
    public string MessageType { get; set; }

    public string NamespaceURI { get; set; }

    public string SignedBy { get; set; }

    /// <summary>
    /// Секунды между двумя запросами GetRequest
    /// </summary>
    public int Interval { get; set; } = 10;
}

public class ServiceConfiguration
{
    public string LogPath { get; set; }

    public string ErrorPath { get; set; }

    public string KestrelUrl { get; set; }
}
