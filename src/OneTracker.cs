using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton that wraps Firebase analytics and messaging. After delay seconds, Start
/// checks Firebase dependencies in the background and stores the status. When the status is
/// Available, it hooks the token and message handlers. Start also watches scene loads and reports
/// each new scene name as the current screen. Each tracking method replaces spaces in the name with
/// underscores, logs locally, sends to Firebase only when the stored status is Available, and
/// catches exceptions. Calls made before the check finishes are logged but not sent.
/// </summary>
public class OneTracker : SingletonDontDestroyMono<OneTracker> {
    public float delay = 1f;
    /// <summary>
    /// Starting as UnavailableOther makes tracking calls that run before the check finishes drop
    /// out with a warning.
    /// </summary>
    DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    string sceneName = string.Empty;
    IEnumerator Start () {
        yield return new WaitForSeconds (this.delay);

        // Automatically init Firebase
        FirebaseMessaging.TokenRegistrationOnInitEnabled = true;
        // The continuation may run off the main thread. It writes dependencyStatus, which the
        // tracking methods read.
        FirebaseApp.CheckAndFixDependenciesAsync ().ContinueWith (task => {
            dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available) {
                FirebaseMessaging.TokenReceived += this.OnTokenReceived;
                FirebaseMessaging.MessageReceived += this.OnMessageReceived;
            } else {
                Debug.LogError (
                    "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });

        // The handler ignores its scene argument and reads Application.loadedLevelName instead.
        // Comparing against sceneName reports only changes, so loading Menu twice in a row is
        // tracked once.
        SceneManager.sceneLoaded += (scene, mode) => {
            if (!sceneName.Equals (Application.loadedLevelName)) {
                sceneName = Application.loadedLevelName;
                TrackingSceen (sceneName);
            }
        };
    }

    public static void SubscribeTopic (string topic) {
        // Blank topics are ignored and exceptions from the subscribe call are swallowed, so
        // callers never see an error.
        if (string.IsNullOrEmpty (topic)) {
            return;
        }

        try {
            FirebaseMessaging.Subscribe (topic);
        } catch (Exception) {

        }
    }

    public static void UnsubscribeTopic (string topic) {
        // Same rules as SubscribeTopic: blank topics are skipped and errors are swallowed.
        if (string.IsNullOrEmpty (topic)) {
            return;
        }

        try {
            FirebaseMessaging.Unsubscribe (topic);
        } catch (Exception) {

        }
    }

    public virtual void OnMessageReceived (object sender, MessageReceivedEventArgs e) {
        Debug.Log ("Received a new message");
    }

    public virtual void OnTokenReceived (object sender, TokenReceivedEventArgs token) {
        if (token != null && !string.IsNullOrEmpty (token.Token)) {
            // The token is stored in PlayerPrefs under "fcm_token". The topic subscription below
            // happens even when no token came through.
            PlayerPrefs.SetString ("fcm_token", token.Token);
        }
        SubscribeTopic ("zs-all");
    }

    public void TrackingSceen (string name) {
        Debug.Log ("TrackingSceen " + name);
        // Screen tracking is skipped with a warning until the dependency check has reported
        // Available.
        if (dependencyStatus != DependencyStatus.Available) {
            Debug.LogWarning ("DependencyStatus=" + dependencyStatus);
            return;
        }

        FirebaseAnalytics.SetCurrentScreen (name, "com.unity3d.player.UnityPlayer");
    }

    public void SetUserProperty (string name, string property) {
        try {
            // The pattern matches only plain spaces, so "Level Complete" becomes "Level_Complete"
            // while tabs are left as they are.
            name = Regex.Replace (name, "[ ]", "_");
            Debug.Log (string.Format ("SetUserProperty '{0}' = {1}", name, property));

            if (dependencyStatus != DependencyStatus.Available) {
                Debug.LogWarning ("DependencyStatus=" + dependencyStatus);
                return;
            }

            FirebaseAnalytics.SetUserProperty (name, property);
        } catch (Exception e) {
            Debug.Log ("Firebase error: " + e.Message);
        }
    }

    public void TriggerEvent (string name) {
        try {
            name = Regex.Replace (name, "[ ]", "_");

            Debug.Log ("Event: " + name);

            if (dependencyStatus != DependencyStatus.Available) {
                Debug.LogWarning ("DependencyStatus=" + dependencyStatus);
                return;
            }

            FirebaseAnalytics.LogEvent (name);
        } catch (Exception e) {
            Debug.Log ("Firebase error: " + e.Message);
        }
    }

    public void TriggerEvent (string name, string parameterName, float amount) {
        try {
            name = Regex.Replace (name, "[ ]", "_");

            Debug.Log (string.Format ("Event: {0} - {1} - {2}", name, parameterName, amount));

            if (dependencyStatus != DependencyStatus.Available) {
                Debug.LogWarning ("DependencyStatus=" + dependencyStatus);
                return;
            }

            // This overload and the int and string ones differ only in the type of the single
            // parameter value passed to LogEvent.
            FirebaseAnalytics.LogEvent (name, parameterName, amount);
        } catch (Exception e) {
            Debug.Log ("Firebase error: " + e.Message);
        }
    }

    public void TriggerEvent (string name, string parameterName, int amount) {
        try {
            name = Regex.Replace (name, "[ ]", "_");

            Debug.Log (string.Format ("Event: {0} - {1} - {2}", name, parameterName, amount));

            if (dependencyStatus != DependencyStatus.Available) {
                Debug.LogWarning ("DependencyStatus=" + dependencyStatus);
                return;
            }

            FirebaseAnalytics.LogEvent (name, parameterName, amount);
        } catch (Exception e) {
            Debug.Log ("Firebase error: " + e.Message);
        }
    }

    public void TriggerEvent (string name, string parameterName, string text) {
        try {
            name = Regex.Replace (name, "[ ]", "_");

            Debug.Log (string.Format ("Event: {0} - {1} - {2}", name, parameterName, text));

            if (dependencyStatus != DependencyStatus.Available) {
                Debug.LogWarning ("DependencyStatus=" + dependencyStatus);
                return;
            }

            FirebaseAnalytics.LogEvent (name, parameterName, text);
        } catch (Exception e) {
            Debug.Log ("Firebase error: " + e.Message);
        }
    }

    public void TriggerEvent (string name, Parameter[] parameters) {
        // A null array is dropped silently, before the local log that every other overload writes.
        if (parameters == null) {
            return;
        }

        try {
            name = Regex.Replace (name, "[ ]", "_");
            Debug.Log (string.Format ("Event: {0} - Parameters:{1}", name, parameters.Length));

            if (dependencyStatus != DependencyStatus.Available) {
                Debug.LogWarning ("DependencyStatus=" + dependencyStatus);
                return;
            }

            FirebaseAnalytics.LogEvent (name, parameters);
        } catch (Exception e) {
            Debug.Log ("Firebase error: " + e.Message);
        }
    }
}
