// Stand-in for BlazorCore's local notifications of a native device: a scheduled notification is logged
// when it falls due and shown as a toast, as a device shows its banner.
using Microsoft.Extensions.Logging;
using p11.UI.Services;

namespace BlazorCore.Services.LocalNotification;

public interface ILocalNotification
{
    void ScheduleNotification(string id, string title, string message, DateTime at);
}

public class LocalNotificationService(ILogger<LocalNotificationService> logger, IToastService toasts) : ILocalNotification
{
    public void ScheduleNotification(string id, string title, string message, DateTime at) =>
        _ = Task.Delay(at > DateTime.Now ? at - DateTime.Now : TimeSpan.Zero).ContinueWith(_ =>
        {
            logger.LogInformation("Notification {Id}: {Title} - {Message}", id, title, message);
            return toasts.ShowInfoAsync(message, title, 10000);
        });
}
