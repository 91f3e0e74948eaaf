namespace galteVio.Shared.Services;

/// <summary>A location result; registered for JSON in Global.JsonContext.</summary>
public class LocationResultModel
{
}
