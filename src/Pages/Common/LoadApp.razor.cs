using Microsoft.AspNetCore.Components;
using BlazorCore.Services.Platform;
using BlazorCore.Services.AppState;
using static BlazorCore.Services.AppState.AppState;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common
{
    public partial class LoadApp
    {
  
        /// <summary>
        /// Exceptions from LoadInitAppAsync are not rethrown. They are logged, the status becomes
        /// LOAD_FAILED, and then navigation goes to /LoadApp.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            try
            {
                await _appState.LoadInitAppAsync();
            }
            catch (System.Exception ex)
            {
                await _appState.Error("Error loading app", ex);

                // Hand over control to the AppErrorHandler (last level of protection)
                _appState.AppLoadingStatus = APP_LOADING_STATUS.LOAD_FAILED;

                // Recovery of the initial navigation balloon:
                await _platform.NavigateToLocalUri("/LoadApp");

            }
        }
    }
}
