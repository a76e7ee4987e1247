/*
 * Common base for socket parsers: parse(data, header) stores the frame header and then calls the
 * virtual parse(data), which subclasses override.
 */
using System;

namespace Zallezo.parser
{
    /// <summary>
    /// バイト配列の基本型に対する別名（旧表記名）
    /// </summary>
    public abstract class BaseParser : ISocketParser
    {
        protected Header _header;

        /// <summary>
        /// 加工済みバッファ返却メソッド
        /// </summary>
        public virtual object parsed {
            get { return null; }
        }

        public virtual void parse(byte[] data)
        {
            throw new ArgumentException("Require Override", "BaseParser.parse");
        }

        public void parse(byte[] data, Header header)
        {
            // Stored first so that overrides can read the protocol id and the platform.
            this._header = header;
            parse(data);
        }
    }
}
