/*
 * Process-wide flag deciding whether MainActivity shows entries or requests fingerprint.
 */
namespace PasswordSaver
{
    public static class Global
    {
        public static bool Authenticated { get; set; }
    }
}
