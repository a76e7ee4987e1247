using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// サンプルデータ
    /// </summary>
    [Serializable]
    public class SampleData
    {
        /// <summary>
        /// data is an array reference and stays null until assigned. value defaults to 0.
        /// </summary>
        public byte[]     data;         //!< データ
        public string     name;         //!< 名前
        public int        value;        //!< 値
    }
}
