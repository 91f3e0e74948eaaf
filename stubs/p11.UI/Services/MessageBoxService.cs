// Stand-in for p11.UI's message box service: queues dialogs for the P11MessageBox host and completes
// each awaited task with the button pressed or the value the dialog component hands back.
using System.Reflection;
using Microsoft.AspNetCore.Components;

namespace p11.UI.Services;

public sealed class MessageBoxDialog
{
    public required string Title { get; init; }
    public string? Message { get; init; }
    public DialogPurpose Purpose { get; init; }
    public IReadOnlyList<(string Text, MessageBoxResult Result, ButtonVariant Variant)> Buttons { get; init; } = [];
    public Type? Component { get; init; }
    public Dictionary<string, object?>? Parameters { get; init; }
    public string? CssClass { get; init; }
    public bool ShowCloseButton { get; init; }
    // What the close button (or a native back press) hands back.
    public object? CloseResult { get; init; }
    public Action<object?> Complete { get; internal set; } = _ => { };
}

public interface IMessageBoxService
{
    event Action? Changed;
    IReadOnlyList<MessageBoxDialog> Dialogs { get; }
    Task ShowOkAsync(string title, string message, DialogPurpose purpose = DialogPurpose.Info, string? verificationText = null, string? cssClassModalContent = null, bool showCloseButton = false);
    Task<MessageBoxResult> ShowYesNoAsync(string title, string message, DialogPurpose dialogPurpose, string yesButtonText, string noButtonText, bool showCloseButton = false);
    Task<MessageBoxResult> ShowYesNoCancelAsync(string title, string message, DialogPurpose dialogPurpose, string yesButtonText, string noButtonText, string cancelButtonText);
    Task<TResult> ShowAsync<TComponent, TResult>(object parameters, string title, string? cssClassModalContent, bool showCloseButton) where TComponent : IComponent;
}

public class MessageBoxService(IEventStateService events) : IMessageBoxService
{
    private readonly List<MessageBoxDialog> _dialogs = new();

    public event Action? Changed;

    public IReadOnlyList<MessageBoxDialog> Dialogs { get { lock (_dialogs) return _dialogs.ToArray(); } }

    public Task ShowOkAsync(string title, string message, DialogPurpose purpose = DialogPurpose.Info, string? verificationText = null, string? cssClassModalContent = null, bool showCloseButton = false)
        => Open<MessageBoxResult>(new()
        {
            Title = title, Message = message, Purpose = purpose, CssClass = cssClassModalContent, ShowCloseButton = showCloseButton,
            CloseResult = MessageBoxResult.OK, Buttons = [(verificationText ?? "OK", MessageBoxResult.OK, ButtonVariant.Primary)],
        });

    public Task<MessageBoxResult> ShowYesNoAsync(string title, string message, DialogPurpose dialogPurpose, string yesButtonText, string noButtonText, bool showCloseButton = false)
        => Open<MessageBoxResult>(new()
        {
            Title = title, Message = message, Purpose = dialogPurpose, ShowCloseButton = showCloseButton, CloseResult = MessageBoxResult.Cancel,
            Buttons = [(yesButtonText, MessageBoxResult.Yes, ButtonVariant.Primary), (noButtonText, MessageBoxResult.No, ButtonVariant.Secondary)],
        });

    public Task<MessageBoxResult> ShowYesNoCancelAsync(string title, string message, DialogPurpose dialogPurpose, string yesButtonText, string noButtonText, string cancelButtonText)
        => Open<MessageBoxResult>(new()
        {
            Title = title, Message = message, Purpose = dialogPurpose, CloseResult = MessageBoxResult.Cancel,
            Buttons = [(yesButtonText, MessageBoxResult.Yes, ButtonVariant.Primary), (noButtonText, MessageBoxResult.No, ButtonVariant.Secondary),
                       (cancelButtonText, MessageBoxResult.Cancel, ButtonVariant.Secondary)],
        });

    // The anonymous object's properties that name a [Parameter] of TComponent are passed on (others are
    // dropped); the component's Action<TResult> parameter completes the task.
    public Task<TResult> ShowAsync<TComponent, TResult>(object parameters, string title, string? cssClassModalContent, bool showCloseButton) where TComponent : IComponent
    {
        var componentParameters = typeof(TComponent).GetProperties()
            .Where(p => p.IsDefined(typeof(ParameterAttribute)))
            .ToDictionary(p => p.Name, p => p);
        var callback = componentParameters.Values.FirstOrDefault(p => p.PropertyType == typeof(Action<TResult>))
            ?? throw new InvalidOperationException($"{typeof(TComponent).Name} has no Action<{typeof(TResult).Name}> parameter to return its result.");
        var values = parameters.GetType().GetProperties()
            .Where(p => componentParameters.ContainsKey(p.Name))
            .ToDictionary(p => p.Name, p => p.GetValue(parameters));
        var dialog = new MessageBoxDialog
        {
            Title = title, Component = typeof(TComponent), Parameters = values, CssClass = cssClassModalContent, ShowCloseButton = showCloseButton,
        };
        values[callback.Name] = new Action<TResult>(r => dialog.Complete(r));
        return Open<TResult>(dialog);
    }

    private Task<T> Open<T>(MessageBoxDialog dialog)
    {
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        dialog.Complete = result =>
        {
            bool removed;
            lock (_dialogs) removed = _dialogs.Remove(dialog);
            if (!removed) return;
            events.RemoveLayer(dialog);
            Changed?.Invoke();
            done.TrySetResult(result is T t ? t : default!);
        };
        lock (_dialogs) _dialogs.Add(dialog);
        if (dialog.ShowCloseButton || dialog.Buttons.Count > 0)
            events.PushLayer(dialog, () => { dialog.Complete(dialog.CloseResult); return Task.CompletedTask; });
        Changed?.Invoke();
        return done.Task;
    }
}
