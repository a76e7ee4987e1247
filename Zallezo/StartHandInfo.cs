/*
 * Plain holder for a single hand value, with no behavior.
 */
namespace Zallezo
{
    public class StartHandInfo
    {
        public int  hand;
    }
}
