/*
 * Sends analytics events to Firebase, and for the string and int paths also to Unity Analytics,
 * once Firebase is ready. Each public call wraps its work in a lambda. The lambda runs at once
 * when RemoteConfigHelper.IsFirebaseInitialized is true, and is otherwise added to
 * RemoteConfigHelper.OnFirebaseInitedAction to run later. The three-argument LogFireBaseEvent
 * overloads share static state that batches parameters under one pending event name: calls with
 * the same name accumulate, and the batch is sent when sendTrigger is true or when a call with a
 * different name arrives. The LogEvent and LogScreen overloads only write to the Unity console.
 */
using Firebase.Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GAHelper
{
    /// <summary>
    /// Name of the event whose parameters are being collected; string.Empty means no batch is
    /// pending.
    /// </summary>
    static string currentEvent = string.Empty;
    /// <summary>
    /// Firebase parameters of the pending batch in call order; a repeated parameter name is kept
    /// every time it is added.
    /// </summary>
    static List<Firebase.Analytics.Parameter> listOfParams = new List<Firebase.Analytics.Parameter>();
    /// <summary>
    /// Unity Analytics parameters of the pending batch; only the string and int overloads fill it,
    /// and a repeated name keeps its first value.
    /// </summary>
    static Dictionary<string, object> dictionaryOfParams = new Dictionary<string, object>();

    public GAHelper()
    {

    }

    public static void StartSession()
    {
    }

    public static void LogRichEvent(string eventName, params string[] properties)
    {
    }

    public static void UserProperty(string name, string property)
    {
        // Deferred so the property is set only once Firebase is initialized; if it is not yet, the
        // delegate is queued and runs when OnFirebaseInitedAction is invoked, after any delegates
        // added to it earlier.
        Action Perform = () =>
        {
            FirebaseAnalytics.SetUserProperty(name, property);
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            Perform();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += Perform;
        }
    }

    public static void UserProperty(string name, int property)
    {
        Action Perform = () =>
        {
            // The int is sent as its decimal text, so 5 becomes "5".
            FirebaseAnalytics.SetUserProperty(name, property + "");
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            Perform();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += Perform;
        }
    }

    public static void LogEvent()
    {
        Action Perform = () =>
        {
            try
            {
                // Any exception from the Firebase call is swallowed here and never reaches the
                // caller.
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
            }
            catch
            {

            }
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            Perform();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += Perform;
        }
    }

    public static void LogFireBaseEvent(string eventCategory)
    {
        Action Perform = () =>
        {
            try
            {
                FirebaseAnalytics.LogEvent(eventCategory);
            }
            catch
            {

            }
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            Perform();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += Perform;
        }

    }

    /// <summary>
    /// Float variant of the batching logic; unlike the string and int variants it adds nothing to
    /// dictionaryOfParams, sends only to Firebase, and has no try around its sends.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory, string eventAction, float eventLabel, bool sendTrigger = false)
    {
        Action Perform = () =>
        {
            // First or same event name appends to the batch. For example, ("a","x",1) then
            // ("a","y",2,true) sends one event "a" carrying x and y, then resets the state.
            if (currentEvent == string.Empty || currentEvent == eventCategory)
            {
                currentEvent = eventCategory;
                listOfParams.Add(new Parameter(eventAction, eventLabel));

                if (sendTrigger)
                {
                    FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
                    currentEvent = string.Empty;
                    listOfParams.Clear();
                }
            }
            else
            {
                // A different name flushes the pending batch under its old name, then starts a new
                // batch with this parameter; sendTrigger is not checked on this branch, so the new
                // batch stays pending.
                FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
                currentEvent = eventCategory;
                listOfParams.Clear();
                listOfParams.Add(new Parameter(eventAction, eventLabel));
            }
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            Perform();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += Perform;
        }
    }

    /// <summary>
    /// Records a coin spend as one spend_virtual_currency event built from a chain of batched
    /// calls, and subtracts the cost from either the bought or the earned balance. If another event
    /// name was pending, the first call here flushes it.
    /// </summary>
    public static void spendVirtualCurrency(int coinToUnlock, string itemName)
    {
        // Maps two item names to the labels that are sent; matching ignores case, but any other
        // name is sent with its original case.
        switch (itemName.ToLower())
        {
            case "pant":
                itemName = "bottom";
                break;
            case "beach":
                itemName = "swim";
                break;
        }
        // Opens the batch with item_name; the last call adds item_name again, so Firebase gets it
        // twice while Unity Analytics keeps this first value.
        GAHelper.LogFireBaseEvent("spend_virtual_currency", "item_name", itemName);

        try
        {
            // Bought coins are used when they cover at least 80 percent of the cost. For a cost of
            // 100, a BoughtCoin of 80 qualifies, and the full 100 is then subtracted, leaving -20.
            if (RALVENIXGameConstants.BoughtCoin >= (coinToUnlock * 0.8f))
            {
                LogFireBaseEvent("spend_virtual_currency", "coin_source", "bought");
                LogEvent("Spend Coins", itemName.ToString() + " - Bought", coinToUnlock.ToString(), 1);
                RALVENIXGameConstants.BoughtCoin -= coinToUnlock;
            }
            else
            {
                LogFireBaseEvent("spend_virtual_currency", "coin_source", "earned");
                LogEvent("Spend Coins", itemName.ToString() + " - Earned", coinToUnlock.ToString(), 1);
                RALVENIXGameConstants.EarnedCoin -= coinToUnlock;
            }

            if (GameDatas.instance.onlineContest)
            {
                LogFireBaseEvent("spend_virtual_currency", "chapter_name", "style_events");
                // int.Parse throws on non-numeric EventCount text. The catch below then logs, and
                // the parameters already added stay pending until a later call flushes or sends
                // them.
                LogFireBaseEvent("spend_virtual_currency", "level", int.Parse(GameDatas.instance.EventCount)+1);
            }
            else
            {
                LogFireBaseEvent("spend_virtual_currency", "chapter_name", "style_diary");
                // The level is one more than the stored index, so contestId 0 is reported as level
                // 1.
                LogFireBaseEvent("spend_virtual_currency", "level", GameDatas.instance.contestId+1);
            }

            LogFireBaseEvent("spend_virtual_currency", "virtual_currency_name", "coin");
            LogFireBaseEvent("spend_virtual_currency", "value", coinToUnlock);
            // sendTrigger true sends the whole spend_virtual_currency batch and clears the shared
            // state.
            LogFireBaseEvent("spend_virtual_currency", "item_name", itemName, true);
        }
        catch
        {
            RALVENIXGameConstants.ShowLog("INSIDEJJHDHJGDGJHDGFJHD");
        }
    }

    /// <summary>
    /// String variant of the batching logic; each batch is also sent to Unity Analytics through
    /// dictionaryOfParams.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory, string eventAction, string eventLabel, bool sendTrigger = false)
    {
        Action Perform = () =>
        {
            try
            {
                if (currentEvent == string.Empty || currentEvent == eventCategory)
                {
                    currentEvent = eventCategory;
                    listOfParams.Add(new Parameter(eventAction, eventLabel));
                    // Dictionary.Add throws on a duplicate key, so only the first value for a
                    // parameter name reaches Unity Analytics.
                    if (!dictionaryOfParams.ContainsKey(eventAction))
                    {
                        dictionaryOfParams.Add(eventAction, eventLabel);
                    }

                    if (sendTrigger)
                    {
                        try
                        {
                            // If either send throws, the reset lines are skipped and the batch
                            // stays pending, so the next call with the same name adds to it.
                            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
                            UnityEngine.Analytics.AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);
                            currentEvent = string.Empty;
                            listOfParams.Clear();
                            dictionaryOfParams.Clear();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    try
                    {
                        // As in the float variant, a different name flushes the old batch to both
                        // back ends and starts a new one with this parameter, with sendTrigger not
                        // checked.
                        FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
                        UnityEngine.Analytics.AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);

                        dictionaryOfParams.Clear();
                        dictionaryOfParams.Add(eventAction, eventLabel);

                        currentEvent = eventCategory;
                        listOfParams.Clear();
                        listOfParams.Add(new Parameter(eventAction, eventLabel));

                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            {

            }

        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            Perform();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += Perform;
        }
    }

    /// <summary>
    /// Int variant; it matches the string variant, except that send failures are written through
    /// ShowLog instead of being dropped.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory, string eventAction, int eventLabel, bool sendTrigger = false)
    {
        Action Perform = () =>
        {
            try
            {
                if (currentEvent == string.Empty || currentEvent == eventCategory)
                {
                    currentEvent = eventCategory;
                    listOfParams.Add(new Parameter(eventAction, eventLabel));
                    if (!dictionaryOfParams.ContainsKey(eventAction))
                    {
                        dictionaryOfParams.Add(eventAction, eventLabel);
                    }

                    if (sendTrigger)
                    {
                        try
                        {
                            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
                            UnityEngine.Analytics.AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);
                            currentEvent = string.Empty;
                            listOfParams.Clear();
                            dictionaryOfParams.Clear();
                        }
                        catch (Exception xError)
                        {
                            RALVENIXGameConstants.ShowLog("EVENT ERROR:" + xError);
                        }
                    }
                }
                else
                {
                    try
                    {
                        FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
                        UnityEngine.Analytics.AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);

                        dictionaryOfParams.Clear();
                        dictionaryOfParams.Add(eventAction, eventLabel);

                        currentEvent = eventCategory;
                        listOfParams.Clear();
                        listOfParams.Add(new Parameter(eventAction, eventLabel));

                    }
                    catch (Exception xError)
                    {
                        RALVENIXGameConstants.ShowLog("EVENT ERROR333333:" + xError);
                    }
                }
            }
            catch
            {

            }

        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            Perform();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += Perform;
        }
    }

    /// <summary>
    /// Sends an event that the caller has already built to both back ends. It skips the batch and
    /// the Firebase readiness check, and it leaves the shared static state as it is.
    /// </summary>
    public static void LogFireBaseDirectly(string currentEvent, List<Parameter> dictionaryOfFirebaseParam, Dictionary<string, object> dictionaryOfAnalyticsParam)
    {
        try
        {
            FirebaseAnalytics.LogEvent(currentEvent, dictionaryOfFirebaseParam.ToArray());
            UnityEngine.Analytics.AnalyticsEvent.Custom(currentEvent, dictionaryOfAnalyticsParam);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Console only: forwards to the four-argument overload with an empty label and a value of 1.
    /// </summary>
    public static void LogEvent(string eventCategory, string eventAction = "")
    {
        LogEvent(eventCategory, eventAction, "", 1);
    }

    /// <summary>
    /// Only writes one line to the Unity log, e.g. "GA event: Spend Coins | hat - Bought | 50 | 1".
    /// </summary>
    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long eventValue = 1)
    {
        UnityEngine.Debug.Log("GA event: " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + eventValue);
    }

    public static void LogScreen(string screenTitle)
    {
        UnityEngine.Debug.Log("GA screen: " + screenTitle);
    }

    /// <summary>
    /// Firebase event and parameter names, each equal to its own name.
    /// </summary>
    public class FireBase_EV
    {
        public const string action = "action";
        public const string also_play = "also_play";
        public const string appearance_counter = "appearance_counter";
        public const string auto = "auto";
        public const string bought_iap = "bought_iap";
        public const string buy = "buy";
        public const string chapter_name = "chapter_name";
        public const string days_since_install = "days_since_install";
        public const string discounted = "discounted";
        public const string float_button = "float_button";
        public const string gameplays = "gameplays";
        public const string iap_buy = "iap_buy";
        public const string iap_count = "iap_count";
        public const string iap_get = "iap_get";
        public const string iap_name = "iap_name";
        public const string iap_packs = "iap_packs";
        public const string iap_price = "iap_price";
        public const string image_link = "image_link";
        public const string install = "install";
        public const string later = "later";
        public const string level = "level";
        public const string session = "session";
        public const string shown = "shown";
        public const string source = "source";
        public const string style_diary = "style_diary";
        public const string style_events = "style_events";
        public const string total_coins_balance = "total_coins_balance";
        public const string total_coins_earned = "total_coins_earned";
        public const string upsell_popup = "upsell_popup";
        public const string verified = "verified";
    }
}
