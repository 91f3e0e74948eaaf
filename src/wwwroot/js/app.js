// The app's own browser helpers: the login form submit (the body of AuthenticationLogin's inline script,
// which a browser does not run from rendered markup) and the logout form that posts to the host.
window.loginHelper = {
    submitLoginForm: function () {
        const form = document.getElementById("idLoginForm");
        if (form) {
            form.submit();
        }
    }
};

window.JaltetorModalJs = {
    submitLogoutForm: function (returnUrl) {
        const form = document.createElement("form");
        form.method = "post";
        form.action = "api/logout?returnUrl=" + encodeURIComponent(returnUrl || "/");
        document.body.appendChild(form);
        form.submit();
    }
};
