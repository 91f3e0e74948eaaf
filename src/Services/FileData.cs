namespace galteVio.Shared.Services;

/// <summary>A file the app handles; registered for JSON in Global.JsonContext.</summary>
public class FileData
{
}
