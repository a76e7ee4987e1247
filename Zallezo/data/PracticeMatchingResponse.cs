/*
 * CommonResponse subclass for id 11006 that adds no fields and has no Serializable attribute.
 */
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    public class PracticeMatchingResponse : CommonResponse
    {
        //  練習対戦マッチングリスポンス
    }
}
