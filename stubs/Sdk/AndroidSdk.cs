// Plain stand-in for the Android SDK: the static Java class the game calls through
// AndroidJavaClass.CallStatic. A call the game hears back from is answered as the SDK answers, with
// UnitySendMessage("SdkManager", "SdkCallbackMessage", json) on the main thread in a later frame;
// the other calls get no answer. It signs in one device user (the account of the sample user the
// game's TestUser holds, whose access token the stand-in server knows), prices products from their ids,
// answers every purchase unpaid, keeps a small offer count, and has no account service, so a bind
// answers failed.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;

namespace StubSdk
{
    public static class AndroidSdk
    {
        public const string ClassName = "com.galrovex.sdk.UnityCallAndroid";
        public const string Uid = "382052";

        public static int OfferCount = 3;
        // The sample account's access token, which every sign-in gives.
        public const string AccessToken = "YOUR_ACCESS_TOKEN_HERE";

        private static readonly List<KeyValuePair<int, string>> s_answers = new List<KeyValuePair<int, string>>();

        public static void Register()
        {
            AndroidJavaClass.RegisterHandler(ClassName, Call);
            Engine.OnFrame -= Deliver;
            Engine.OnFrame += Deliver;
        }

        private static void Call(string method, object[] args)
        {
            string rand = Guid.NewGuid().ToString("N").Substring(0, 12);
            switch (method)
            {
                case "initSDK":
                    Answer("initSdk", 0, "");
                    break;
                case "login":
                    Answer("login", 0, JsonConvert.SerializeObject(new
                    {
                        touchUser = new { uid = Uid, name = "Guest" + Uid, token = "tk." + rand, accessToken = AccessToken, googleId = "" },
                        deviceId = "standin-android",
                        versionName = "1.0.0",
                        versionCode = "1",
                    }));
                    break;
                case "loginGoogleGame":
                    // Signed in to the games service; no game user is bound to that player yet.
                    Answer("loginGoogleGame", 0, "");
                    Answer("fetchUserByGoogleGameUser", 0, JsonConvert.SerializeObject(new
                    {
                        flag = true,
                        touchUser = (object)null,
                        googleUser = new { network = "google", playerId = "g" + Uid, playerName = "Guest" + Uid, playerAvaterUrl = "", playerToken = "gt." + rand },
                    }));
                    break;
                case "bindNetworkUser":
                case "setUserAndLogout":
                    Answer(method, 1, "");
                    break;
                case "getItemsDetail":
                    // One price a product id, in the order given; the list ends in "||" (the handler
                    // drops the last two characters).
                    var prices = new List<string>();
                    foreach (string id in Arg(args, 0).Split('|'))
                    {
                        if (id.Length > 0) prices.Add(Price(id));
                    }
                    Answer("getItemsDetail", 0, string.Join("|", prices) + "||");
                    break;
                case "purchaseStart":
                    // Billing never pays: result false and no order id.
                    Answer("purchaseStart", 0, JsonConvert.SerializeObject(new
                    {
                        result = false,
                        orderId = "",
                        productId = Arg(args, 0),
                        pid = Arg(args, 1),
                    }));
                    break;
                case "getOfferCount":
                    Answer("getOfferCount", 0, OfferCount.ToString());
                    break;
            }
        }

        // NT$ one per 40 gems of the number in the id ("gem_1200" -> NT$30).
        private static string Price(string id)
        {
            Match m = Regex.Match(id, "[0-9]+");
            long gems = m.Success ? long.Parse(m.Value) : 1200;
            return "NT$" + Math.Max(1, gems / 40);
        }

        private static string Arg(object[] args, int i)
        {
            return args != null && i < args.Length && args[i] != null ? args[i].ToString() : "";
        }

        private static void Answer(string type, int code, string data)
        {
            string json = JsonConvert.SerializeObject(new { Code = code, CallbackType = type, Data = data });
            s_answers.Add(new KeyValuePair<int, string>(Engine.FrameCount, json));
        }

        private static void Deliver()
        {
            List<KeyValuePair<int, string>> due = s_answers.FindAll(a => a.Key < Engine.FrameCount);
            s_answers.RemoveAll(a => a.Key < Engine.FrameCount);
            foreach (KeyValuePair<int, string> a in due)
            {
                GameObject sdk = GameObject.Find("SdkManager");
                if (sdk != null) sdk.SendMessage("SdkCallbackMessage", a.Value);
            }
        }
    }
}
