// Stand-in for Firebase (Firebase, Firebase.Analytics, Firebase.Messaging), not the real SDK: there is no
// server. Analytics events, user properties and screens, and messaging topic (un)subscriptions are recorded
// in the public static lists below and printed with Debug.Log. The dependency check answers
// FirebaseApp.DependencyCheckResult (Available unless a test sets it). No push token or message ever
// arrives: TokenReceived and MessageReceived are never raised.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther,
    }

    public class FirebaseApp
    {
        /// <summary>What CheckAndFixDependenciesAsync answers; EngineHost.Reset sets it back to Available.</summary>
        public static DependencyStatus DependencyCheckResult = DependencyStatus.Available;

        /// <summary>An already finished task (its ContinueWith still runs on a worker thread, as with the real SDK).</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyCheckResult);
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }

        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }

        public override string ToString() { return Name + "=" + Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture); }
    }

    public static class FirebaseAnalytics
    {
        /// <summary>Every logged event as "name" or "name(param=value, ...)".</summary>
        public static readonly List<string> Events = new List<string>();
        /// <summary>Every SetUserProperty as "name=value".</summary>
        public static readonly List<string> UserProperties = new List<string>();
        /// <summary>Every SetCurrentScreen's screen name.</summary>
        public static readonly List<string> Screens = new List<string>();

        static void Record(List<string> list, string kind, string entry)
        {
            lock (list) list.Add(entry);
            Debug.Log("[Firebase] " + kind + " " + entry);
        }

        public static void LogEvent(string name)
        {
            Record(Events, "LogEvent", name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Record(Events, "LogEvent", name + "(" + string.Join(", ", parameters.Select(p => p.ToString())) + ")");
        }

        public static void SetUserProperty(string name, string property)
        {
            Record(UserProperties, "SetUserProperty", name + "=" + property);
        }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Record(Screens, "SetCurrentScreen", screenName);
        }

        internal static void Clear()
        {
            lock (Events) Events.Clear();
            lock (UserProperties) UserProperties.Clear();
            lock (Screens) Screens.Clear();
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; }
        public TokenReceivedEventArgs(string token) { Token = token; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; }
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
    }

    public static class FirebaseMessaging
    {
        public static bool TokenRegistrationOnInitEnabled { get; set; }

        /// <summary>Never raised: no push token reaches this machine.</summary>
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        /// <summary>Never raised: no message reaches this machine.</summary>
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>Every topic passed to Subscribe, in order.</summary>
        public static readonly List<string> SubscribedTopics = new List<string>();
        /// <summary>Every topic passed to Unsubscribe, in order.</summary>
        public static readonly List<string> UnsubscribedTopics = new List<string>();

        public static Task Subscribe(string topic)
        {
            lock (SubscribedTopics) SubscribedTopics.Add(topic);
            Debug.Log("[Firebase] Subscribe " + topic);
            return Task.CompletedTask;
        }

        public static Task Unsubscribe(string topic)
        {
            lock (UnsubscribedTopics) UnsubscribedTopics.Add(topic);
            Debug.Log("[Firebase] Unsubscribe " + topic);
            return Task.CompletedTask;
        }

        internal static void Clear()
        {
            TokenReceived = null;
            MessageReceived = null;
            TokenRegistrationOnInitEnabled = false;
            lock (SubscribedTopics) SubscribedTopics.Clear();
            lock (UnsubscribedTopics) UnsubscribedTopics.Clear();
        }
    }
}
