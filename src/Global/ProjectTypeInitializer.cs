/*
 * Declares a module initializer that the runtime runs once at load; its body is empty.
 */
using System.Runtime.CompilerServices;

namespace galteVio.Shared.Global
{
    public static class ProjectTypeInitializer
    {
        [ModuleInitializer]
        public static void Initialize()
        {
        }
    }
}
