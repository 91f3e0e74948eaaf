// Blazor's start-up hook of the host: the splash screen (App.razor) stays until the app's circuit has started and
// the app's own start-up screen (AppStartup's landing) fades in, or the app is already shown.
export function afterServerStarted() {
    const observer = new MutationObserver(removeSplash);
    function removeSplash() {
        if (document.querySelector('.tpc-landing-container.tpc-ready') || !document.querySelector('.tpc-landing-container')) {
            document.getElementById('splash')?.remove();
            observer.disconnect();
        }
    }
    observer.observe(document.body, { subtree: true, childList: true, attributes: true, attributeFilter: ['class'] });
    removeSplash();
}
