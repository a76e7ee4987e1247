/*
 * Splits a stream of received bytes into frames of a header plus a payload. Each payload goes to a
 * parser chosen by the kind given at construction, and each result or failure is reported through
 * two static events. Bytes left after the last complete frame are returned, so the caller can
 * append the next read and call parse again.
 */
using System;

using Zallezo.parser;

namespace Zallezo
{
    /// <summary>
    /// パーサープロキシクラス
    /// </summary>
    public class ParserProxy
    {
        /// <summary>
        /// パース完了時デリゲートデータ
        /// </summary>
        public delegate void OnParseDelegate(ParserProxy parser, object data);
        /// <summary>
        /// パース完了時デリゲート
        /// </summary>
        public static event OnParseDelegate onParseHandler;

        /// <summary>
        /// パース失敗時デリゲートデータ
        /// </summary>
        public delegate void OnParseFailDelegate(ParserProxy parser, string message);
        /// <summary>
        /// パース失敗時デリゲート
        /// </summary>
        public static event OnParseFailDelegate onParseFailHandler;

        private Header      header;
        private int         parserType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type">パーサファクトリから引くパーサ種別</param>
        public ParserProxy(int type)
        {
            parserType = type;
        }

        /// <summary>
        /// パース
        /// </summary>
        /// <param name="buffer">APIサーバからのレスポンスバッファ</param>
        /// <returns>先頭0にシフトされた残データ（受信モード中の後続データ）</returns>
        public byte[] parse(byte[] buffer)
        {
            // Stops after 1000 frames in one call and returns what is left, so further frames need
            // another call.
            for (int index2 = 0; index2 < 1000; index2++) {         //!< とんでもなく、バッファが大量にある場合のリミッタ
                Debug.Log ("buffer size:" + buffer.Length);

                // tmp keeps the array as it was passed in, because checkHeader can replace buffer
                // through ref.
                byte[] tmp = buffer;
                if ( !Header.checkHeader(ref buffer) ) {
                    Debug.Log("no header remain size:" + tmp.Length);
                    return tmp;
                }

                header = Header.readHeader(buffer);

                //残データがヘッダサイズ未満なら何もしない
                if (buffer.Length < header.size + 22) {
                    // Incomplete frame: the buffer, which now starts at the magic, is returned
                    // unchanged; a size of 10 with 30 bytes buffered waits for 2 more.
                    Debug.Log("no data remain size:" + buffer.Length);
                    return buffer;
                }

                //コマンドIDを読み取ってパーサを決定
                const int   offset = Header.HEADER_SIZE;
                int                   size = header.size;
                byte[]  data = new byte[size];
                System.Buffer.BlockCopy(buffer, offset, data, 0, size);


                string  pidname;
                // Uses the PRTID name only when the id is defined and falls back to the number; it
                // serves only the log line.
                if ( Enum.IsDefined(typeof(PRTID), header.pid) )
                    pidname = Enum.GetName(typeof(PRTID), header.pid);
                else
                    pidname = "" + header.pid;

                Debug.Log ( "[Receive] ID:" + pidname + " size:" + size );

                // Runs synchronously, so the event handlers fire before the consumed frame is
                // trimmed from the buffer.
                parseBuffer(data);
                //残りのバッファを先頭に持ってくる
                int                     remain_size = buffer.Length - Header.HEADER_SIZE - size;
                // The consumed length is 22 + size; 50 bytes holding a 10-byte payload leave 18.
                byte[]  remain = new byte[remain_size];
                System.Buffer.BlockCopy(buffer, offset + size, remain, 0, remain_size);
                buffer = remain;

                //残りのバッファが0なら終了
                if (buffer.Length == 0) {
                    // null, not an empty array, signals that every byte was consumed.
                    return null;
                }
            }
            return buffer;
        }

        /// <summary>
        /// APIからのレスポンスをパースする
        /// </summary>
        /// <param name="data">パース対象のレスポンス</param>
        private void parseBuffer(byte[] data)
        {
            ISocketParser   parser = ParserFactory.GetParserByType(parserType);

            // Both static events are raised without a null check, so each needs a subscriber
            // before frames arrive.
            try {
                parser.parse(data, header);
            } catch(FormatException ex) {
                // A FormatException is reported without the LogError call that the general branch
                // makes.
                onParseFailHandler(this, "[ParserProxy.parseBuffer] FormatException : (size:" + data.Length + ") " + header.pid + " message:"+ex.Message + " st:" + ex.StackTrace);
                return;

            } catch(Exception ex) {
                UnityEngine.Debug.LogError ("[Error ParserProxy parseBuffer] " + ex.Message + " : " + ex.StackTrace);

                onParseFailHandler(this, "[ParserProxy.parseBuffer] " + ex.GetType() + ":" + ex.Message + " hid:" + header.pid);
                return;
            }
            onParseHandler(this, parser.parsed);
        }
    }
}
