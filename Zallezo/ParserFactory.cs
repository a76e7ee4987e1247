/*
 * Resolves numeric keys to classes by name at run time. PARSER_DICT turns the parser kind a
 * ParserProxy was built with into a class in Zallezo.parser. DATA_DICT turns a frame's protocol id
 * into the class in Zallezo.data that the MsgPack and XML parsers deserialize into. Both lookups
 * use Type.GetType with throwOnError set, so an unknown key raises KeyNotFoundException and a name
 * with no matching class raises TypeLoadException rather than returning null. Several ids share
 * one class, such as 2009 and 2014 for CommonRequest, and most 12xxx ids for CommonResponse.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using MsgPack;
using Zallezo.parser;

namespace Zallezo
{
    /// <summary>
    /// パーサファクトリクラス
    /// </summary>
    public class ParserFactory
    {
        /// <summary>
        /// Joined to a dictionary value with a dot; for example, key 5 gives
        /// Zallezo.parser.ResponseParser.
        /// </summary>
        private const string                PARSER_NAMESPACE    = "Zallezo.parser";
        private const string                DATA_NAMESPACE      = "Zallezo.data";
        /// <summary>
        /// Keys are the parser kinds passed to ParserProxy's constructor. Each value must be the
        /// exact, case-sensitive name of an ISocketParser with a public parameterless constructor,
        /// because Activator builds it by name.
        /// </summary>
        private static Dictionary<int, string>   PARSER_DICT         = new Dictionary<int, string> (){
            {
                1,      "RawDataParser"
            },
            {
                2,      "TextParser"
            },
            {
                3,      "SerializableParser"
            },
            {
                4,      "PackerParser"
            },
            {
                5,      "ResponseParser"
            },
            {
                6,      "XMLResponseParser"
            },
        };

        /// <summary>
        /// In the matching and battle ranges a response id is its request id plus 10000, for
        /// example 2015 RadioChatRequest and 12015 RadioChatResponse; 11007, which answers 1007
        /// TutorialMatchingRequest, reuses MatchingResponse. Entries are not in numeric order,
        /// which the dictionary ignores, but a repeated key would make the collection initializer
        /// throw when the class is first used.
        /// </summary>
        private static Dictionary<int, string>   DATA_DICT         = new Dictionary<int, string> (){
            {
                1000,       "MatchingRequest"
            },
            {
                1001,       "TournamentMatchingRequest"
            },
            {
                1002,       "GPSMatchingRequest"
            },
            {
                1003,       "GPSMatchingConfirmRequest"
            },
            {
                1004,       "InviteBattleRequest"
            },
            {
                1005,       "InviteBattleConfirmRequest"
            },
            {
                1006,       "PracticeMatchingRequest"
            },
            {
                1010,       "MatchingCancelRequest"
            },
            {
                1007,       "TutorialMatchingRequest"
            },

            {
                11000,      "MatchingResponse"
            },
            {
                11001,      "TournamentMatchingResponse"
            },
            {
                11002,      "GPSMatchingResponse"
            },
            {
                11003,      "GPSMatchingConfirmResponse"
            },
            {
                11004,      "InviteBattleResponse"
            },
            {
                11005,      "InviteBattleConfirmResponse"
            },
            {
                11006,      "PracticeMatchingResponse"
            },
            {
                11010,      "MatchingCancelResponse"
            },
            {
                11007,      "MatchingResponse"
            },

            {
                2000,       "InitRequest"
            },
            {
                2001,       "MulliganRequest"
            },
            {
                2002,       "SpellRequest"
            },
            {
                2018,       "MoveCreatureRequest"
            },
            {
                2019,       "SpellCheckRequest"
            },
            {
                2020,       "MoveCheckRequest"
            },
            {
                2003,       "AttackRequest"
            },
            {
                2005,       "ActivatedAbilityRequest"
            },
            {
                2006,       "TurnEndRequest"
            },
            {
                2007,       "SelectRequest"
            },
            {
                2008,       "GuardRequest"
            },
            {
                2009,       "CommonRequest"
            },
            {
                2012,       "HistoryRequest"
            },
            {
                2014,       "CommonRequest"
            },
            {
                2015,       "RadioChatRequest"
            },
            {
                2016,       "FocusRequest"
            },
            {
                2099,       "DebugCommandRequest"
            },
            {
                2017,       "AutoBattleRequest"
            },

            {
                12000,      "CommonResponse"
            },
            {
                12001,      "CommonResponse"
            },
            {
                12002,      "CommonResponse"
            },
            {
                12019,      "CommonResponse"
            },
            {
                12020,      "CommonResponse"
            },
            {
                12018,      "CommonResponse"
            },
            {
                12003,      "CommonResponse"
            },
            {
                12005,      "CommonResponse"
            },
            {
                12006,      "CommonResponse"
            },
            {
                12007,      "CommonResponse"
            },
            {
                12008,      "CommonResponse"
            },
            {
                12009,      "CommonResponse"
            },
            {
                12012,      "CommonResponse"
            },
            {
                12014,      "CommonResponse"
            },
            {
                12015,      "RadioChatResponse"
            },
            {
                12016,      "CommonResponse"
            },
            {
                12099,      "CommonResponse"
            },
            {
                12017,      "CommonResponse"
            },

            {
                3000,       "CommonRequest"
            },

            {
                13000,      "CommonResponse"
            },

            {
                30000,      "NtfMatchingResponse"
            },
            {
                30003,      "NtfMatchingCancelResponse"
            },
            {
                30001,      "NtfNotMatchResponse"
            },
            {
                30002,      "NtfGPSEnermyResponse"
            },


            {
                20000,      "ActNotifyResponse"
            },
            {
                20001,      "FocusNotifyResponse"
            },
            {
                20002,      "RadiochatNotifyResponse"
            },
            {
                20003,      "AnalyticsNotifyResponse"
            },
            {
                40000,      "ErrorNotifyResponse"
            },
        };

        /// <summary>
        /// パーサファクトリ
        /// </summary>
        /// <param name="id">プロトコルID</param>
        /// <returns>パーサインスタンス</returns>
        public static ISocketParser GetParserByType(int id)
        {
            // Type.GetType with a namespace-qualified name searches only the calling assembly and
            // mscorlib, so the parser classes must live in this assembly.
            Type    parserType = Type.GetType(PARSER_NAMESPACE + "." + PARSER_DICT[id], true);
            // A new parser is created on every call, so a parsed result never carries over from
            // one frame to the next.
            ISocketParser   parser = (ISocketParser)Activator.CreateInstance(parserType);
            return parser;
        }

        /// <summary>
        /// 逆シリアライズ型検索
        /// </summary>
        /// <param name="id">プロトコルID</param>
        /// <returns>データタイプ</returns>
        public static Type GetDataType(int id)
        {
            // Logs every lookup, so each frame that goes through the MsgPack or XML parsers writes
            // one line here.
            Debug.Log("id -------------- " + id.ToString());

            // Same rules as GetParserByType: an unmapped id throws KeyNotFoundException, which
            // ParserProxy.parseBuffer catches as a general exception and reports through
            // onParseFailHandler.
            return Type.GetType(DATA_NAMESPACE + "." + DATA_DICT[id], true);
        }
    }
}
