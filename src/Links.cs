/*
 * Store addresses for each platform in two forms: a web URL and an app-scheme URI that opens the
 * store app directly.
 */
using UnityEngine;

public static class Links
{
    public static readonly string AppStore   = "http://itunes.apple.com/app/idYOUR_APP_ID";
    public static readonly string AppStoreApp = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
    public static readonly string GooglePlay = "https://play.google.com/store/apps/details?id=com.zalvatec.elnolia";
    public static readonly string GooglePlayApp = "market://details?id=com.zalvatec.elnolia";
}
