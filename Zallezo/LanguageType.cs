/*
 * Language name strings in lowercase, held in assignable static fields.
 */
namespace Zallezo
{
    public class LanguageType
    {
        public static string Japanese = "japanese";
        public static string English = "english";
    }
}
