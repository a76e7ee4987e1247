/*
 * GetAll hands back the static fileNames array itself, which holds no names.
 */
namespace Zallezo
{
    public class DefaultLoadText
    {
        private static string[] fileNames = new string[] {
        };

        public static string[] GetAll() {
            return fileNames;
        }
    }
}
