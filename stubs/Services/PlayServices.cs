// Plain stand-in for the Play-services plug-in (sign-in and pop-ups): sign-in connects when
// asked, a pop-up prints its title and message, and nothing touches a network.
using UnityEngine;

namespace SA.Android.GMS.Auth
{
    public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

    public class GooglePlayConnection
    {
        public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();

        public static GPConnectionState State { get; private set; }

        public void Connect()
        {
            State = GPConnectionState.STATE_CONNECTED;
        }

        /// <summary>A new start of the program: not signed in.</summary>
        internal static void Reset()
        {
            State = GPConnectionState.STATE_DISCONNECTED;
        }
    }
}

namespace SA.Android.GMS.Common
{
    public static class AN_PoupsProxy
    {
        public static void showMessage(string title, string message)
        {
            Debug.Log(title + " " + message);
        }
    }
}

// The game's files also name these namespaces and use nothing from them.
namespace SA.Android.Auth
{
    static class Placeholder { }
}

namespace SA.Android.RTM
{
    static class Placeholder { }
}
