/*
 * Holds a counter's type and count, both set by the constructor.
 */
namespace Zallezo
{
	public class CounterInfo {
		public int type;
		public int num;

		public CounterInfo (int type, int num) {
			this.type = type;
			this.num = num;
		}

	}
}
