/*
 * Exposes the application's bundle identifier through a static read-only property.
 */
using UnityEngine;

public static class NoDevice {
    public static string sBundleId {
        get { return Application.bundleIdentifier; }
    }
}
