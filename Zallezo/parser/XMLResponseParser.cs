/*
 * Decodes the payload as UTF-8 XML and converts it with XMLUtil.XmlToObject into the class mapped
 * from the header's protocol id. It then wraps the result in a CommonSocketData just as
 * ResponseParser does, but with no decryption step.
 */
using System;

using Zallezo.parser;
using MsgPack;

using debugging;

namespace Zallezo.parser
{
    /// <summary>
    /// レスポンスクラス
    /// </summary>
    public class XMLResponseParser : BaseParser
    {
        private object _parsed;
        public override object parsed { get { return _parsed; } }

        /// <summary>
        /// パース
        /// </summary>
        /// <param name="data">APIレスポンス</param>
        public override void parse(byte[] data)
        {
            string xmlStr = System.Text.Encoding.UTF8.GetString( data );
            // Logs the full XML before the type lookup, so even an unmapped id leaves its text in
            // the log.
            Logger.Log(xmlStr, 1, 1);
            Type    dataType = ParserFactory.GetDataType(_header.pid);
            object  msgData  = XMLUtil.XmlToObject(xmlStr, dataType);

            CommonSocketData    socketData = new CommonSocketData();
            socketData.id        = _header.pid;
            socketData.platform  = _header.platform;
            socketData.data      = msgData;
            socketData.dataType  = dataType;

            _parsed = socketData;
        }
    }
}
