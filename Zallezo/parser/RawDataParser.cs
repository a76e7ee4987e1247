/*
 * Stores the payload array itself as parsed, with no copy or decoding; the header is ignored.
 */
namespace Zallezo.parser
{
    /// <summary>
    /// 究極的に加工を行わない形式
    /// </summary>
    public class RawDataParser : BaseParser
    {
        private object _parsed;
        public override object parsed { get { return _parsed; } }

        /// <summary>
        /// パース
        /// </summary>
        /// <param name="data">APIレスポンス</param>
        public override void parse(byte[] data)
        {
            _parsed = data;
        }
    }
}
