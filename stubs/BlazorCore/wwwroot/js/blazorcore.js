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
        window.pE_Web.nativeBackRef = dotNetRef;
        document.addEventListener('keydown', function (e) {
            if (e.altKey && e.key === 'ArrowLeft') { e.preventDefault(); window.pE_Web.nativeBack(); }
        });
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
    // The device camera: one frame of the browser's camera, at most 256 px wide (square when asked), as JPEG.
    takePhoto: async function (quality, square) {
        if (!navigator.mediaDevices || !navigator.mediaDevices.getUserMedia) { return null; }
        var stream;
        try { stream = await navigator.mediaDevices.getUserMedia({ video: true }); }
        catch (e) { console.warn('No camera: ' + e.message); return null; }
        try {
            var video = document.createElement('video');
            video.muted = true;
            video.srcObject = stream;
            await video.play();
            var w = video.videoWidth, h = video.videoHeight, side = Math.min(w, h);
            var sw = square ? side : w, sh = square ? side : h, scale = Math.min(1, 256 / sw);
            var canvas = document.createElement('canvas');
            canvas.width = Math.round(sw * scale);
            canvas.height = Math.round(sh * scale);
            canvas.getContext('2d').drawImage(video, (w - sw) / 2, (h - sh) / 2, sw, sh, 0, 0, canvas.width, canvas.height);
            return canvas.toDataURL('image/jpeg', Math.max(0.05, Math.min(1, quality / 100)));
        } finally {
            stream.getTracks().forEach(function (t) { t.stop(); });
        }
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
