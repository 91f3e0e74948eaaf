// Stand-in for BlazorCore's platform storage: the browser's localStorage, reached through JS interop.
using BlazorCore.Services.SqlClient;
using Microsoft.JSInterop;

namespace BlazorCore.Services.Platform;

public interface IPlatformStorageBase
{
    Task<ScalarModel> GetAsync(string key);
    Task SetAsync(string key, string value);
    Task RemoveAsync(string key);
}

public class PlatformStorage(IJSRuntime js) : IPlatformStorageBase
{
    public async Task<ScalarModel> GetAsync(string key)
    {
        try
        {
            return new ScalarModel { out_value_str = await js.InvokeAsync<string?>("localStorage.getItem", key) };
        }
        catch (Exception ex) when (ex is JSException or InvalidOperationException)
        {
            return new ScalarModel { out_err = ex.Message };
        }
    }

    public Task SetAsync(string key, string value) => js.InvokeVoidAsync("localStorage.setItem", key, value).AsTask();

    public Task RemoveAsync(string key) => js.InvokeVoidAsync("localStorage.removeItem", key).AsTask();
}
