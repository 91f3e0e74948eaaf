// Stand-in for BlazorCore.Services.ServerShared.CookiePins: reads the stored PIN list as the app
// writes it (AuthenticationLogin / AuthenticationChangePin): Base32 AES-GCM of the JSON
// List<PinsModel> under the app pepper; in it each entry's EmailHash and Pin are encrypted with
// the user's key, DecryptPepper(GenerateDeterministicPepper("dynamicpepper: {PasHash}
// {ApplicationName} {AccountHash}")). A user's entry is the one whose EmailHash opens with that key.
using System.Text.Json;

namespace BlazorCore.Services.ServerShared;

public static class CookiePins
{
    private const string NotFound = "-1";

    // (entry id, stored encrypted e-mail, the PIN decrypted or "" when none: the login hands it to its PIN
    // dialog, which compares the typed PIN with it); "-1" for each part when the list or the entry is missing.
    public static async Task<(string status_pin, string email_encrypt, string pepper_encrypt)> GetPinCookieValue(
        string storedList, PepperClientInfo peppers)
    {
        var list = ReadList(storedList, peppers);
        if (list.Count == 0) return (NotFound, NotFound, NotFound);

        using var security = SecurityServerFactory.Create();
        var seed = $"dynamicpepper: {peppers.PasHash} {peppers.ApplicationName} {peppers.AccountHash}";
        var userKey = await security.DecryptPepperAsync(await security.GenerateDeterministicPepperAsync(seed));

        var entry = list.FirstOrDefault(x => SecretBox.TryDecrypt(x.EmailHash, userKey, out _));
        if (entry is null) return (NotFound, NotFound, NotFound);

        SecretBox.TryDecrypt(entry.Pin, userKey, out var pin);
        return (entry.Nonce, entry.EmailHash, pin);
    }

    // The whole list (all accounts); empty when nothing readable is stored.
    public static Task<List<PinsModel>> GetPinPinstatusCookieList(string storedList, PepperClientInfo peppers) =>
        Task.FromResult(ReadList(storedList, peppers));

    private static List<PinsModel> ReadList(string storedList, PepperClientInfo peppers)
    {
        if (!SecretBox.TryDecrypt(storedList, peppers.ApplicationNamePepper, out var json)) return [];
        return JsonSerializer.Deserialize(json, JsonContext.Default.ListPinsModel) ?? [];
    }
}
