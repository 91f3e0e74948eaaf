// Stand-in for p11.UI's event state service: the stack of open layers (modals, overlays, dialogs)
// that a native back press closes from the top.
using Microsoft.AspNetCore.Components;

namespace p11.UI.Services;

public interface IEventStateService
{
    event Action? OnStackChanged;
    // Raised by a native shell's own back gesture (iOS); nothing on this machine raises it.
    event Func<Task>? OnGlobalBackNavigationRequested;
    Task SetDebugModeAsync(bool enabled);
    Task InitializeAsync(NativeDevice device);
    Task<bool> TryCloseTopLayerAsync();
    void PushLayer(object owner, Func<Task> close);
    void RemoveLayer(object owner);
}

public class EventStateService : IEventStateService
{
    private readonly List<(object Owner, Func<Task> Close)> _layers = new();

#pragma warning disable CS0067
    public event Action? OnStackChanged;
    public event Func<Task>? OnGlobalBackNavigationRequested;
#pragma warning restore CS0067

    public void SetNavigationManager(NavigationManager navigation) { }

    public Task SetDebugModeAsync(bool enabled) => Task.CompletedTask;

    public Task InitializeAsync(NativeDevice device) => Task.CompletedTask;

    public async Task<bool> TryCloseTopLayerAsync()
    {
        if (_layers.Count == 0) return false;
        var top = _layers[^1];
        RemoveLayer(top.Owner);
        await top.Close();
        return true;
    }

    public void PushLayer(object owner, Func<Task> close)
    {
        if (_layers.Exists(l => l.Owner == owner)) return;
        _layers.Add((owner, close));
        OnStackChanged?.Invoke();
    }

    public void RemoveLayer(object owner)
    {
        if (_layers.RemoveAll(l => l.Owner == owner) > 0) OnStackChanged?.Invoke();
    }
}
