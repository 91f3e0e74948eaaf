// Stand-in for BlazorCore's local notifications of a native device: a scheduled notification is logged
// when it falls due.
using Microsoft.Extensions.Logging;

namespace BlazorCore.Services.LocalNotification;

public interface ILocalNotification
{
    void ScheduleNotification(string id, string title, string message, DateTime at);
}

public class LocalNotificationService(ILogger<LocalNotificationService> logger) : ILocalNotification
{
    public void ScheduleNotification(string id, string title, string message, DateTime at) =>
        _ = Task.Delay(at > DateTime.Now ? at - DateTime.Now : TimeSpan.Zero)
            .ContinueWith(_ => logger.LogInformation("Notification {Id}: {Title} - {Message}", id, title, message));
}
