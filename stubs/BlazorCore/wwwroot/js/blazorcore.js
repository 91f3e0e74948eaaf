// Stand-in for the script of the BlazorCore library: the browser side of the platform, start-up and
// connectivity services (pE_Web, pE_Common).
window.pE_Common = {
    debug: false,
    setDebugMode: function (enabled) { window.pE_Common.debug = !!enabled; }
};

window.pE_Web = {
    // A browser page is ready as soon as the script runs; a native web view would call back later.
    registerWebViewReadyCallback: function (dotNetRef) {
        setTimeout(function () { dotNetRef.invokeMethodAsync('OnWebViewReady'); }, 0);
    },
    setRtl: function (isRtl) { document.documentElement.dir = isRtl ? 'rtl' : 'ltr'; },
    initPlatform: function (name) { document.body.dataset.platform = name; },
    hideNativeHeaderFooter: function (hide) { document.body.classList.toggle('native-modal-open', !!hide); },
    // The native back button: the shell stand-in calls pE_Web.nativeBack() (bound to Alt+ArrowLeft).
    registerNativeBack: function (dotNetRef) {
        if (!window.pE_Web.nativeBackRef) {
            document.addEventListener('keydown', function (e) {
                if (e.altKey && e.key === 'ArrowLeft') { e.preventDefault(); window.pE_Web.nativeBack(); }
            });
        }
        window.pE_Web.nativeBackRef = dotNetRef;
    },
    nativeBack: function () {
        var ref = window.pE_Web.nativeBackRef;
        if (ref) { ref.invokeMethodAsync('HandleNativeBack', history.length > 1); }
    },
    // The share sheet: the browser's own where it has one, else a sheet that shows what the app hands it.
    shareText: async function (title, text) {
        if (navigator.share) { await navigator.share({ title: title, text: text }); return; }
        var sheet = document.createElement('div');
        sheet.className = 'pe-share-sheet position-fixed bottom-0 start-0 end-0 bg-white border-top shadow p-3';
        sheet.style.zIndex = 2000;
        sheet.innerHTML = '<h6>Share</h6><strong></strong><p class="mb-2" style="white-space:pre-wrap"></p><button type="button" class="btn btn-secondary btn-sm">Close</button>';
        sheet.querySelector('strong').textContent = title;
        sheet.querySelector('p').textContent = text;
        sheet.querySelector('button').onclick = function () { sheet.remove(); };
        document.body.appendChild(sheet);
    },
    cloudConnectivity: {
        handler: null,
        init: function (dotNetRef) {
            var self = window.pE_Web.cloudConnectivity;
            self.dispose();
            self.handler = function () { dotNetRef.invokeMethodAsync('OnBrowserInternetChanged', navigator.onLine); };
            window.addEventListener('online', self.handler);
            window.addEventListener('offline', self.handler);
        },
        dispose: function () {
            var self = window.pE_Web.cloudConnectivity;
            if (self.handler) {
                window.removeEventListener('online', self.handler);
                window.removeEventListener('offline', self.handler);
                self.handler = null;
            }
        }
    },
    otpFocus: {
        focusElement: function (el) { if (el) { el.focus(); if (el.select) el.select(); } },
        focusNext: function (el) { window.pE_Web.otpFocus.focusElement(el); },
        focusPrev: function (el) { window.pE_Web.otpFocus.focusElement(el); }
    }
};
