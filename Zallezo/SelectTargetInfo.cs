/*
 * Plain holder for a single pid value, with no behavior.
 */
namespace Zallezo
{
    public class SelectTargetInfo
    {
        public int  pid;
    }
}
