// Stand-in for the sign-in, leaderboard, billing and share services of the mobile services plug-in, written
// from the scripts' calls. Connect connects; scores, achievements and the native screens print a line.
// Billing answers unpaid: only a test's own call to AnswerPaid makes a purchase pay.
using System;
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) instance = new T();
            return instance;
        }
    }
}

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
    public static event Action<UM_ConnectionState> OnConnectionStateChnaged;
    public static event Action OnPlayerConnected;
    public static event Action OnPlayerDisconnected;

    public UM_ConnectionState ConnectionSate { get; private set; }

    public void Connect()
    {
        // Connecting succeeds at once here and raises both events before returning; the real
        // manager signs in through the platform's game service and reports later.
        Engine.Print("GameServices: connected");
        ConnectionSate = UM_ConnectionState.CONNECTED;
        if (OnConnectionStateChnaged != null) OnConnectionStateChnaged(ConnectionSate);
        if (OnPlayerConnected != null) OnPlayerConnected();
    }

    public void Disconnect()
    {
        ConnectionSate = UM_ConnectionState.DISCONNECTED;
        if (OnConnectionStateChnaged != null) OnConnectionStateChnaged(ConnectionSate);
        if (OnPlayerDisconnected != null) OnPlayerDisconnected();
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        // Nothing reaches a leaderboard here; the score is only printed.
        Engine.Print("GameServices: score " + score + " submitted to " + leaderboardId);
    }

    public void UnlockAchievement(string achievementId)
    {
        Engine.Print("GameServices: achievement " + achievementId + " unlocked");
    }

    public void ShowAchievementsUI()
    {
        Engine.Print("GameServices: achievements shown");
    }

    public void ShowLeaderBoardsUI()
    {
        Engine.Print("GameServices: leaderboards shown");
    }
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
    public string message;
}

public class UM_InAppProduct
{
    public string id;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

    public bool IsInited { get; private set; }

    public void Init()
    {
        IsInited = true;
        if (OnBillingConnectFinishedAction != null) OnBillingConnectFinishedAction(new UM_BillingConnectionResult { isSuccess = true, message = "connected" });
    }

    public void Purchase(string productId)
    {
        // No store dialog opens and the purchase reports failure at once here; the real manager
        // runs the platform store's purchase flow.
        Engine.Print("Billing: " + productId + " not paid");
        Finish(productId, false);
    }

    /// <summary>The store's paid answer for a product; only a test calls it.</summary>
    public void AnswerPaid(string productId)
    {
        Finish(productId, true);
    }

    private void Finish(string productId, bool paid)
    {
        if (OnPurchaseFlowFinishedAction != null)
            OnPurchaseFlowFinishedAction(new UM_PurchaseResult { isSuccess = paid, product = new UM_InAppProduct { id = productId } });
    }
}

public static class UM_ShareUtility
{
    public static void FacebookShare(string text)
    {
        Engine.Print("Share to Facebook: " + text);
    }

    public static void TwitterShare(string text)
    {
        Engine.Print("Share to Twitter: " + text);
    }
}
