/*
 * Decodes the payload as ASCII into a string; Encoding.ASCII turns every byte above 0x7F into a
 * question mark, so non-ASCII text is not preserved.
 */
using System.Text;

namespace Zallezo.parser
{
    /// <summary>
    /// テキスト形式
    /// </summary>
    public class TextParser : BaseParser
    {
        private object _parsed;
        public override object parsed { get { return this._parsed; } }

        /// <summary>
        /// パース
        /// </summary>
        /// <param name="data">APIレスポンス</param>
        public override void parse(byte[] data)
        {
            string  dataStr = System.Text.Encoding.ASCII.GetString(data);
            _parsed = dataStr;
        }
    }
}
