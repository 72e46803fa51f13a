/*
 * Stand-in for the ShareSDK plug-in: open and setCallbackObjectName are recorded; showShareMenu and
 * shareContent print what would be shared and hold the callback as the pending share, which the
 * host's `share success|fail|cancel` answers (Answer). MiniJSON.jsonEncode hands on to System.Text.Json.
 */
using System;
using System.Collections;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo,
        WeChatMoments,
        Email,
    }

    public enum ContentType
    {
        Mult,
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel,
    }

    public enum MenuArrowDirection
    {
        Up,
    }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public static class ShareSDK
    {
        public static string callbackObjectName { get; private set; }
        public static string appKey { get; private set; }

        static ShareResultEvent pending;
        static PlatformType pendingType;
        static Hashtable pendingContent;

        public static void setCallbackObjectName(string name)
        {
            callbackObjectName = name;
        }

        public static void open(string appKey)
        {
            ShareSDK.appKey = appKey;
        }

        public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
        {
            // Only the first platform is used, and x, y and direction are ignored; the real
            // plug-in shows a menu of all the given platforms.
            hold(types[0], content, resultHandler);
        }

        public static void shareContent(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
        {
            hold(type, content, resultHandler);
        }

        static void hold(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
        {
            Console.WriteLine("Share: " + MiniJSON.jsonEncode(content));
            pending = resultHandler;
            pendingType = type;
            pendingContent = content;
        }

        /// <summary>The player answers the pending share; false where none is pending.</summary>
        public static bool Answer(ResponseState state)
        {
            ShareResultEvent handler = pending;
            if (handler == null)
            {
                return false;
            }
            pending = null;
            Hashtable error = null;
            if (state == ResponseState.Fail)
            {
                error = new Hashtable();
                error["error_code"] = -1;
                error["error_msg"] = "share not sent";
            }
            handler(state, pendingType, state == ResponseState.Success ? pendingContent : null, error, true);
            return true;
        }
    }

    public static class MiniJSON
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string jsonEncode(object json)
        {
            return JsonSerializer.Serialize(json, options);
        }
    }
}
