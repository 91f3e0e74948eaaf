// Stand-in for BlazorCore.Services.Email.EmailMessageModel: a contact-form mail to send.
namespace BlazorCore.Services.Email;

public class EmailMessageModel
{
    public string ToEmail { get; set; } = "";
    public string ReplyTo { get; set; } = "";
    public string Subject { get; set; } = "";
    public string Body { get; set; } = "";
}
