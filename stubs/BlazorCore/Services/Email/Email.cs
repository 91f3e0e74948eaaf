// Stand-in for BlazorCore's e-mail service: a mail server can't be had, so each message is written as a
// file to the folder of the setting "MailDropFolder" (default "maildrop").
using System.Text.Json;
using Microsoft.Extensions.Configuration;

namespace BlazorCore.Services.Email;

public interface IEmailBase
{
    Task SendEmailAsync(EmailMessageModel message);
}

public class EmailService(IConfiguration configuration) : IEmailBase
{
    public async Task SendEmailAsync(EmailMessageModel message)
    {
        var folder = configuration["MailDropFolder"] ?? "maildrop";
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.json");
        await File.WriteAllTextAsync(file, JsonSerializer.Serialize(message));
    }
}
