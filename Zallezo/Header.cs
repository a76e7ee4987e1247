/*
 * Builds, finds and reads the 22-byte frame header that comes before each socket payload. The
 * header holds 4 ASCII magic bytes, then an int32 version, int16 platform, int32 payload size,
 * int32 protocol id and int32 user id, all in the host byte order used by BitConverter. getHeader
 * writes these fields for outgoing frames. checkHeader finds the magic in incoming bytes, drops
 * any bytes before it, and rejects a size or id that is not positive. readHeader assumes the magic
 * is at index 0, so checkHeader must run on the buffer first. VirtualPointer is the running offset
 * that both the writer and the reader advance one field at a time.
 */
using System;
using System.Text;
using UnityEngine;


namespace Zallezo
{
    /// <summary>
    /// APIのレスポンスヘッダクラス
    /// </summary>
    public class Header
    {
        /// <summary>
        /// Sum of the field widths 4+4+2+4+4+4; payloads start at this offset, and ParserProxy also
        /// uses the literal 22.
        /// </summary>
        public const int        HEADER_SIZE             = 22;
        public const int        HEADER_MAGIC_LEN        = 4;
        public const string     HEADER_MAGIC            = "GLPH";

        private int             _pver = 0;
        public  int pver
        {
            get { return _pver; }
        }

        /// <summary>
        /// Two bytes on the wire, which is why the size field starts at offset 10 rather than 12.
        /// </summary>
        private short            _platform = 0;
        public  short platform
        {
            get { return _platform; }
        }

        /// <summary>
        /// Payload byte count after the header, not counting the header itself; ParserProxy waits
        /// until size + 22 bytes are buffered.
        /// </summary>
        private int             _size = 0;
        public  int size
        {
            get { return _size; }
        }

        private int             _pid = 0;
        public  int pid
        {
            get { return _pid; }
        }

        private int             _uid = 0;
        public  int uid
        {
            get { return _uid; }
        }

        /// <summary>
        /// HEADERのチェック
        /// </summary>
        /// <param name="buffer">APIレスポンス</param>
        /// <returns>HEADERの存在の確認</returns>
        public static bool checkHeader(ref byte[] buffer)
        {
            // The buffer is passed by ref because a found header is shifted to index 0 and a
            // rejected one is cut off, which replaces the caller's array.
            try {
                //得られたデータがヘッダのサイズ未満ならFalse
                if (buffer.Length < Header.HEADER_SIZE) {
                    return false;
                }

                bool    flg = false;

                //パラメータトークン 'GLPH'　を前から検索
                int     count = buffer.Length - Header.HEADER_SIZE;
                // Start positions run from 0 up to Length - 23, so a match always leaves room for
                // a whole header; a 30-byte buffer tries positions 0 to 7.
                for (int index = 0; index < count; index++) {
                    byte[]  magic = new byte[4];
                    System.Buffer.BlockCopy(buffer, index, magic, 0, 4);
                    string  magic_name = Encoding.ASCII.GetString(magic);

                    if (magic_name == HEADER_MAGIC) {
                        // After the shift the fields are read at fixed offsets from 0; with the
                        // magic at index 5, the first 5 bytes are dropped.
                        if (index > 0) {
                            //ヘッダより前の残ゴミを最前方にシフトする
                            _shiftData(ref buffer, index);
                        }
                        flg = true;
                        break;
                    }
                }
                // When no magic is found the buffer is left as it was, and the caller keeps every
                // byte.
                if ( !flg ) {
                    return false;
                }

                //データサイズ チェック(uint32)
                const int       offset_size       = 10;
                byte[]  size = new byte[4];
                System.Buffer.BlockCopy(buffer, offset_size, size, 0, 4);
                int dataSize = System.BitConverter.ToInt32(size, 0);
                // A size of zero or less rejects the frame; this includes uint32 values above
                // int.MaxValue, which ToInt32 reads as negative.
                if (dataSize <= 0) {
                    Debug.LogError ("size:" + dataSize);
                    // Drops exactly one header length from the front, so the next scan starts past
                    // this magic.
                    _shiftData(ref buffer, Header.HEADER_SIZE);
                    return false;
                }

                //コマンドID　チェック(uint32)
                const int       offset_id       = 14;
                byte[]  id   = new byte[4];
                System.Buffer.BlockCopy(buffer, offset_id, id, 0, 4);
                int dataId = System.BitConverter.ToInt32(id, 0);
                if (dataId <= 0) {
                    Debug.LogError ("id:" + dataId);
                    _shiftData(ref buffer, Header.HEADER_SIZE);
                    return false;
                }

                Debug.Log("Header Check OK");
                return true;

            } catch (System.Exception ex) {
                Debug.LogError("Header Check Error : " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// HEADERの読み出し
        /// </summary>
        /// <param name="buffer">APIレスポンス</param>
        /// <returns>HEADERセット</returns>
        public static Header readHeader(byte[] buffer)
        {
            // Expects the magic at index 0 and at least 22 bytes; a shorter array makes
            // BitConverter throw, which is logged and gives null.
            try {
                Header  header = new Header();
                // add returns the offset before it advances, so the reads land at 4, 8, 10, 14 and
                // 18.
                VirtualPointer      ptr = new VirtualPointer(4);        //!< マジックデータを除く
                header._pver        = System.BitConverter.ToInt32(buffer, ptr.add(4));      //!< バージョン(int32)
                header._platform    = System.BitConverter.ToInt16(buffer, ptr.add(2));      //!< プラットフォーム(int16)
                header._size        = System.BitConverter.ToInt32(buffer, ptr.add(4));      //!< パケットサイズ(int32)
                header._pid         = System.BitConverter.ToInt32(buffer, ptr.add(4));      //!< コマンドID(PRTID)(int32)
                header._uid         = System.BitConverter.ToInt32(buffer, ptr.add(4));      //!< ユーザID(int32)
                return header;

            } catch (System.Exception ex) {
                Debug.LogError("Header Parse Error : " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// HEADERの生成
        /// </summary>
        /// <param name="size">データバッファサイズ</param>
        /// <param name="id">コマンドID(PRTID)</param>
        /// <param name="uid">ユーザID</param>
        /// <param name="platform">プラットフォーム</param>
        /// <param name="ver">pver</param>
        /// <returns>HEADERバッファ</returns>
        public static byte[] getHeader(int size, int id, int uid, short platform = 0, int ver = 0)
        {
            // A platform of 0 means detect it from the running Unity platform: the Windows editor
            // or player give 1, iPhone gives 2, Android gives 3, and anything else stays 0.
            if (platform == 0) {
                RuntimePlatform  plt = UnityEngine.Application.platform;
                if (plt == RuntimePlatform.WindowsEditor || plt == RuntimePlatform.WindowsPlayer) {
                    platform = 1;       //!< Windows
                } else if(plt == RuntimePlatform.IPhonePlayer){
                    platform = 2;       //!< iOS
                } else if(plt == RuntimePlatform.Android){
                    platform = 3;       //!< Android
                } else {
                    platform = 0;
                }
            }

            // A version of 0 is replaced by SystemSetting.socketVersion, so an explicit 0 cannot
            // be sent.
            if (ver == 0) {
                ver = SystemSetting.socketVersion;
            }

            // The magic, int and short byte counts add up to exactly HEADER_SIZE, so this fixed
            // array is filled completely.
            byte[] buf = new byte[Header.HEADER_SIZE];

            byte[] magic   = Encoding.ASCII.GetBytes(Header.HEADER_MAGIC);
            byte[] verData = BitConverter.GetBytes(ver);
            byte[] pltData = BitConverter.GetBytes(platform);
            byte[] sizeData= BitConverter.GetBytes(size);
            byte[] idData  = BitConverter.GetBytes(id);
            byte[] uidData = BitConverter.GetBytes(uid);

            // Each add(length) returns that field's destination offset (0, 4, 8, 10, 14, 18) and
            // then moves past it; with size 100 on a little-endian host, the bytes 64 00 00 00
            // land at offsets 10 to 13.
            VirtualPointer      ptr = new VirtualPointer(0);
            System.Buffer.BlockCopy(magic  , 0, buf, ptr.add(magic.Length)  , magic.Length);
            System.Buffer.BlockCopy(verData, 0, buf, ptr.add(verData.Length), verData.Length);
            System.Buffer.BlockCopy(pltData, 0, buf, ptr.add(pltData.Length), pltData.Length);
            System.Buffer.BlockCopy(sizeData,0, buf, ptr.add(sizeData.Length),sizeData.Length);
            System.Buffer.BlockCopy(idData , 0, buf, ptr.add(idData.Length) , idData.Length);
            System.Buffer.BlockCopy(uidData, 0, buf, ptr.add(uidData.Length), uidData.Length);

            return buf;
        }

        /// <summary>
        /// バイトシフト　（先頭にポインタシフト）
        /// </summary>
        /// <param name="buffer">データバッファ</param>
        /// <param name="shift_byte">シフトビット数</param>
        private static void _shiftData(ref byte[] buffer, int shift_byte)
        {
            // A shift longer than the buffer replaces it with null; a shift equal to its length
            // leaves an empty array.
            if (buffer.Length < shift_byte) {
                buffer = null;
                return;
            }
            byte[]  shiftBuf = new byte[buffer.Length - shift_byte];
            System.Buffer.BlockCopy(buffer, shift_byte, shiftBuf, 0, buffer.Length - shift_byte);
            buffer = shiftBuf;
        }
    }

    /// <summary>
    /// 内蔵ポインタクラス
    /// </summary>
    internal class VirtualPointer
    {
        private     int     _ptr = 0;
        public int current
        {
            get { return _ptr; }
        }

        /// <summary>
        /// ポインタをインクリメント。
        /// </summary>
        /// <param name="size">インクリメントサイズ</param>
        /// <returns>移動前ポインタ</returns>
        public int add(int size)
        {
            // Post-increment style: returns where the current field begins, then advances by its
            // width, so add(4) at offset 4 returns 4 and leaves 8.
            int retPtr = _ptr;
            _ptr += size;
            return retPtr;
        }

        /// <summary>
        /// ポインタの初期化（初期値指定可）
        /// </summary>
        /// <param name="offset">初期値</param>
        public VirtualPointer(int offset = 0)
        {
            _ptr = offset;
        }
    }
}
