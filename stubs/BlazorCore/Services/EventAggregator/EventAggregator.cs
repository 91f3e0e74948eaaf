// Stand-in for BlazorCore's event aggregator: named app-wide events, raised by one component and heard
// by others in the same circuit.
namespace BlazorCore.Services.EventAggregator;

public interface IEventAggregator
{
    event Action? OnRoutesStateHasChanged;
    event Action? OnRefreshLandingpage;
    event Action? OnLanguageHasChanged;
    event Action? OnOpenAboutHome;
    event Action? OnParametersSetAuthenticationExtend;
    void RoutesStateHasChanged();
    void RefreshLandingpage();
    void LanguageHasChanged();
    void OpenAboutHome();
    void ToggleSettingsHome();
}

public class EventAggregator : IEventAggregator
{
    public event Action? OnRoutesStateHasChanged;
    public event Action? OnRefreshLandingpage;
    public event Action? OnLanguageHasChanged;
    public event Action? OnOpenAboutHome;
    public event Action? OnParametersSetAuthenticationExtend;

    public void RoutesStateHasChanged() => OnRoutesStateHasChanged?.Invoke();
    public void RefreshLandingpage() => OnRefreshLandingpage?.Invoke();
    public void LanguageHasChanged() => OnLanguageHasChanged?.Invoke();
    public void OpenAboutHome() => OnOpenAboutHome?.Invoke();
    public void ToggleSettingsHome() { }
}
