using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// サンプルレスポンスデータ
    /// </summary>
    public class SampleResponseData
    {
        /// <summary>
        /// Has no [Serializable] attribute, unlike SampleData. date is stored as an int, not a
        /// DateTime.
        /// </summary>
        public int        testnum;      //!< テスト数値
        public string     teststr;      //!< テスト文字列
        public string     userId;       //!< ユーザID
        public string     session;      //!< セッション
        public int        result;       //!< 結果
        public int        date;         //!< 日付
    }
}
