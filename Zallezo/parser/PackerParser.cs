/*
 * Unpacks the payload with MsgPack's ObjectPacker into the class DATA_DICT maps from the header's
 * protocol id, with no decryption step, and stores the object as parsed.
 */
using MsgPack;

namespace Zallezo.parser
{
    /// <summary>
    /// パッカー型
    /// </summary>
    public class PackerParser : BaseParser
    {
        private object _parsed;
        public override object parsed { get { return _parsed; } }

        /// <summary>
        /// パース
        /// </summary>
        /// <param name="data">APIレスポンス</param>
        public override void parse(byte[] data)
        {
            ObjectPacker    packer = new ObjectPacker();
            _parsed = packer.Unpack(ParserFactory.GetDataType(_header.pid), data);
        }
    }
}
