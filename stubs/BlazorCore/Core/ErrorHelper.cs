// Stand-in for BlazorCore's ErrorHelper: appends where an error happened (member, file, line;
// filled in by the compiler unless the caller passes them) to an error message.
using System.Runtime.CompilerServices;

namespace BlazorCore;

public static class ErrorHelper
{
    public static string GetErrorContext(string message,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string filePath = "",
        [CallerLineNumber] int lineNumber = 0)
    {
        // Callers pass Windows paths too, so both separators count.
        var file = filePath[(filePath.LastIndexOfAny(['/', '\\']) + 1)..];
        return $"{message} ({memberName} in {file}:{lineNumber})";
    }
}
