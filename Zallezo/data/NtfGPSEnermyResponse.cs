/*
 * Type resolved for id 30002; extends CommonResponse with the opponent's id, name, rating and
 * title id.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    //  GPS対戦相手決定NOTIFY
    [Serializable]
    public class NtfGPSEnermyResponse : CommonResponse
    {
        public int        enemy_user_id;        //対戦相手ID
        public string     name;                 //対戦相手名
        public int        rating;               //対戦相手レート
        public int        title_id;             //対戦相手称号ID
    }
}
