/*
 * Holds the chosen site and an app domain as static, settable values shared by the whole process.
 */
namespace CoreLib.Helpers
{
    public static class AppConfig
    {
        public static Site Site { get; set; }
        public static string AppDomain { get; set; }
    }
}
