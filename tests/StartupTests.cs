using BlazorCore.Services.AppState;
using Bunit;
using galteVio.Shared;

namespace galteVio.Tests;

public class StartupTests
{
    [Fact]
    public async Task Routes_boots_through_AppStartup_to_the_home_page()
    {
        await using var ctx = new AppTestContext();
        var routes = ctx.Render<Routes>();

        routes.WaitForAssertion(() => Assert.Equal("Blazor-Cross Host", routes.Find("h1").TextContent), TimeSpan.FromSeconds(10));
        Assert.Equal(APP_LOADING_STATUS.READY, ctx.Services.GetRequiredService<IAppStateBase>().AppLoadingStatus);
    }
}
