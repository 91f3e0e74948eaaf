// The app's own browser helpers: the login form submit (the body of AuthenticationLogin's inline script,
// which a browser does not run from rendered markup), the logout that posts to the host, and the
// picture drawing of Media.
window.loginHelper = {
    submitLoginForm: function () {
        const form = document.getElementById("idLoginForm");
        if (form) {
            form.submit();
        }
    }
};

window.JaltetorModalJs = {
    // Ends once the host has signed out, so that a caller's reload cannot cut the post off.
    submitLogoutForm: async function (returnUrl) {
        await fetch("api/logout", { method: "post", redirect: "manual" });
        location.href = returnUrl || "/";
    }
};

// Media: draws the picture chosen in a file input as a JPEG (quality 0..100), cut to its centre square when
// asked, `size` pixels on its longer side when a size is given; an empty blob when no file is chosen.
window.galteVioMedia = {
    toJpeg: async function (input, quality, square, size) {
        const file = input.files && input.files[0];
        if (!file) {
            return new Blob();
        }
        const bitmap = await createImageBitmap(file);
        let sw = bitmap.width, sh = bitmap.height;
        if (square) {
            sw = sh = Math.min(sw, sh);
        }
        const scale = size ? size / Math.max(sw, sh) : 1;
        const canvas = document.createElement("canvas");
        canvas.width = Math.max(1, Math.round(sw * scale));
        canvas.height = Math.max(1, Math.round(sh * scale));
        canvas.getContext("2d").drawImage(bitmap, (bitmap.width - sw) / 2, (bitmap.height - sh) / 2, sw, sh, 0, 0, canvas.width, canvas.height);
        return await new Promise(resolve => canvas.toBlob(resolve, "image/jpeg", quality / 100));
    }
};
