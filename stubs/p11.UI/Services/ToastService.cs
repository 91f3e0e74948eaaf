// Stand-in for p11.UI's toast service: queues toasts for the P11Toast host and removes each after its duration.
namespace p11.UI.Services;

public sealed record ToastMessage(string Message, string Title, string CssClass, bool ShowCloseButton, ToastPosition Position);

public interface IToastService
{
    event Action? Changed;
    IReadOnlyList<ToastMessage> Toasts { get; }
    Task ShowSuccessAsync(string message, string title, int durationMs, bool showCloseButton = true, ToastPosition position = ToastPosition.TopRight);
    Task ShowInfoAsync(string message, string title, int durationMs, bool showCloseButton = true, ToastPosition position = ToastPosition.TopRight);
    Task ShowWarningAsync(string message, string title, int durationMs, bool showCloseButton = true, ToastPosition position = ToastPosition.TopRight);
    Task ShowErrorAsync(string message, string title, int durationMs, bool showCloseButton = true, ToastPosition position = ToastPosition.TopRight);
    void Remove(ToastMessage toast);
}

public class ToastService : IToastService
{
    private readonly List<ToastMessage> _toasts = new();

    public event Action? Changed;

    public IReadOnlyList<ToastMessage> Toasts { get { lock (_toasts) return _toasts.ToArray(); } }

    public Task ShowSuccessAsync(string message, string title, int durationMs, bool showCloseButton = true, ToastPosition position = ToastPosition.TopRight)
        => Show(new(message, title, "text-bg-success", showCloseButton, position), durationMs);

    public Task ShowInfoAsync(string message, string title, int durationMs, bool showCloseButton = true, ToastPosition position = ToastPosition.TopRight)
        => Show(new(message, title, "text-bg-info", showCloseButton, position), durationMs);

    public Task ShowWarningAsync(string message, string title, int durationMs, bool showCloseButton = true, ToastPosition position = ToastPosition.TopRight)
        => Show(new(message, title, "text-bg-warning", showCloseButton, position), durationMs);

    public Task ShowErrorAsync(string message, string title, int durationMs, bool showCloseButton = true, ToastPosition position = ToastPosition.TopRight)
        => Show(new(message, title, "text-bg-danger", showCloseButton, position), durationMs);

    public void Remove(ToastMessage toast)
    {
        bool removed;
        lock (_toasts) removed = _toasts.Remove(toast);
        if (removed) Changed?.Invoke();
    }

    // Completes once the toast is queued; a duration of 0 keeps it until it is closed.
    private Task Show(ToastMessage toast, int durationMs)
    {
        lock (_toasts) _toasts.Add(toast);
        Changed?.Invoke();
        if (durationMs > 0) _ = Task.Delay(durationMs).ContinueWith(_ => Remove(toast), TaskScheduler.Default);
        return Task.CompletedTask;
    }
}
