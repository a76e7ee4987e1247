/*
 * Converts the payload with ByteArrayUtil.ByteArrayToObject and stores the result; the header is
 * not read, so the protocol id does not affect the type produced.
 */
namespace Zallezo.parser
{
    /// <summary>
    /// シリアライズ型（基本型の配列）
    /// </summary>
    public class SerializableParser : BaseParser
    {
        private object _parsed;
        public override object parsed { get { return _parsed; } }

        /// <summary>
        /// パース
        /// </summary>
        /// <param name="data">APIレスポンス</param>
        public override void parse(byte[] data)
        {
            _parsed = ByteArrayUtil.ByteArrayToObject(data);
        }
    }
}
