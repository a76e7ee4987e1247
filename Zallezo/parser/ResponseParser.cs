/*
 * Decrypts the payload with CryptUtil.CryptBytes and unpacks it with MsgPack into the class mapped
 * from the header's protocol id. The object is then wrapped in a CommonSocketData together with
 * that id, the platform and the type.
 */
using System;

using Zallezo.parser;
using MsgPack;

namespace Zallezo.parser
{
    /// <summary>
    /// レスポンスクラス
    /// </summary>
    public class ResponseParser : BaseParser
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

            // An id with no DATA_DICT entry throws here, before any unpacking.
            Type    dataType = ParserFactory.GetDataType(_header.pid);
            object  msgData  = packer.Unpack(dataType, CryptUtil.CryptBytes(data));

            CommonSocketData    socketData = new CommonSocketData();
            socketData.id        = _header.pid;
            socketData.platform  = _header.platform;
            socketData.data      = msgData;
            socketData.dataType  = dataType;

            _parsed = socketData;
        }
    }
}
