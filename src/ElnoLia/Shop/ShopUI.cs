/*
 * Runs the shop screen. When it becomes active it logs a visit, starts loading a Chartboost
 * rewarded video, sets up the in-app purchase manager, and builds the skins and boost tabs the
 * first time. A rewarded video tries Unity Ads first and falls back to Chartboost, and a completed
 * view on either network grants one diamond through TakeYourMoneyPopup. Purchase callbacks turn
 * each product id into a fixed currency grant and a reported transaction. SkinsTab and BoostTab
 * keep their progress in PlayerPrefsElite and spend currency through CurrencyMenuController, while
 * OnDisable removes every static event handler that OnEnable added.
 */
using ChartboostSDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

namespace ElnoLia.Shop
{
    /// <summary>
    /// Scene component that owns the three inspector-configured tab objects and routes UI button
    /// events to them.
    /// </summary>
    public class ShopUI : MonoBehaviour
    {
        public FBButtonsShop FBButtons;
        [Space(5)]
        public SkinsTab SkinTab;
        [Space(5)]
        public BoostTab BoostTab;

        /// <summary>
        /// Set only by OnEnableCB when it asks Chartboost to cache a video, and cleared by the
        /// cache success or failure callback. While it is true, ShowReawardedVideo does not send a
        /// second cache request.
        /// </summary>
        bool cachingVideo;

        /// <summary>
        /// Runs on every activation. The handlers it subscribes are removed in OnDisable, so each
        /// enable adds one set of handlers and each disable removes it.
        /// </summary>
        void OnEnable()
        {
            // Logged with no parameters on every activation, not only the first one.
            Analytics.CustomEvent("VisitShop", null);

            OnEnableCB();

            OnEnableIAP();

            // Both tab builders check IsFilled on the serialized tab objects, so grids and panels
            // are created only on the first activation.
            OnEnableStore();
            OnEnableBoost();
        }

        #region Menu
        /// <summary>
        /// LoadScene in its default single mode unloads this scene, which disables this component
        /// and detaches its callbacks.
        /// </summary>
        public void SwitchMenu()
        {
            PlayButtonSound();
            SceneManager.LoadScene(Scenes.Menu);
        }
        #endregion

        #region Reward
        /// <summary>
        /// Unity Ads is tried first, and Chartboost is used only when the Unity Ads rewards zone
        /// has nothing ready. If neither network has a video, nothing is shown; at most a
        /// Chartboost cache request is sent so that a later tap can succeed.
        /// </summary>
        public void ShowReawardedVideo()
        {
            if (Advertisement.IsReady(AdsVideoZone.Rewards))
            {
                // The outcome comes back through HandleShowResult, which grants the reward only
                // for a finished view.
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(AdsVideoZone.Rewards, options);
            }
            else
            {
                if (Chartboost.hasRewardedVideo(CBLocation.ItemStore))
                {
                    Chartboost.showRewardedVideo(CBLocation.ItemStore);
                }
                else
                {
                    // Skips the request while the cache started in OnEnableCB is still pending, so
                    // the same location is not requested twice at once.
                    if(!cachingVideo)
                        Chartboost.cacheRewardedVideo(CBLocation.ItemStore);
                }
            }
        }

        /// <summary>
        /// Only Finished grants one diamond and logs SeeVideo with type 1. Skipped and failed views
        /// only write to the console, so no reward is given for them.
        /// </summary>
        void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    TakeYourMoneyPopup.Show(transform, CurrencyType.Diamonds, 1);
                    Analytics.CustomEvent("SeeVideo", new Dictionary<string, object>
                    {
                        { "type", 1 },
                        { "location", AdsVideoZone.RewardsI }
                    });
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
        }

        #region ChartBoost
        /// <summary>
        /// Starts caching a rewarded video for the item-store location if none is loaded, then
        /// attaches handlers to the static Chartboost events. Because these events are static, the
        /// handlers stay attached after this object goes away unless removeChartBoostCallbacks
        /// runs, which OnDisable does.
        /// </summary>
        void OnEnableCB()
        {
            if (!Chartboost.hasRewardedVideo(CBLocation.ItemStore))
            {
                cachingVideo = true;
                Chartboost.cacheRewardedVideo(CBLocation.ItemStore);
            }
            Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
            Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
            Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
            Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
            Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
            Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        }

        /// <summary>
        /// This method must remove the same six handlers that OnEnableCB adds. Each += of a
        /// delegate adds one more invocation, so a missed removal would make the next activation
        /// grant rewards twice.
        /// </summary>
        void removeChartBoostCallbacks()
        {
            Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
            Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
            Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
            Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
            Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
            Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        }

        /// <summary>
        /// Dismiss, close and click events have no effect on shop state.
        /// </summary>
        void didDismissRewardedVideo(CBLocation location)
        {
            
        }

        void didCloseRewardedVideo(CBLocation location)
        {
            
        }

        void didClickRewardedVideo(CBLocation location)
        {
            
        }

        /// <summary>
        /// Clears the pending flag so ShowReawardedVideo may request a cache again.
        /// </summary>
        void didCacheRewardedVideo(CBLocation location)
        {
            cachingVideo = false;
        }

        /// <summary>
        /// Grants one diamond, the same reward as a finished Unity Ads view, and logs SeeVideo with
        /// type 0 so the two networks can be told apart. The count argument is ignored, so the
        /// grant is one diamond per call.
        /// </summary>
        void didCompleteRewardedVideo(CBLocation location, int count)
        {
            TakeYourMoneyPopup.Show(transform, CurrencyType.Diamonds, 1);

            Analytics.CustomEvent("SeeVideo", new Dictionary<string, object>
            {
                { "type", 0 },
                { "location", AdsVideoZone.RewardsI }
            });
        }

        /// <summary>
        /// A failed load also clears the flag, which lets the next tap in ShowReawardedVideo retry
        /// caching.
        /// </summary>
        void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
        {
            cachingVideo = false;
        }
        #endregion

        #endregion

        #region IAP

        /// <summary>
        /// Attaches the two static billing handlers and then calls Init only when IsInited is
        /// false, so later activations do not initialise the manager again.
        /// </summary>
        void OnEnableIAP()
        {
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;

            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;

            if (!SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
        }

        void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
        {

        }

        /// <summary>
        /// Turns a successful product id into a fixed grant and a reported sale. Diamonds1 gives 10
        /// diamonds at 0.9, Diamonds2 gives 30 diamonds at 1.9, Pearl1 gives 5000 pearls at 0.9,
        /// and Pearl2 gives 12500 pearls at 1.9. A successful id that matches none of these grants
        /// nothing, and a failure only logs the product id.
        /// </summary>
        void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
        {
            if (result.isSuccess)
            {
                if (result.product.id == Purchases.Diamonds1)
                {
                    TakeYourMoneyPopup.Show(transform, CurrencyType.Diamonds, 10);
                    // The revenue is a decimal built from the double 0.9, and the currency code is
                    // hard-coded to USD.
                    Analytics.Transaction(result.product.id, new decimal(0.9), "USD");
                }
                else if (result.product.id == Purchases.Diamonds2)
                {
                    TakeYourMoneyPopup.Show(transform, CurrencyType.Diamonds, 30);
                    Analytics.Transaction(result.product.id, new decimal(1.9), "USD");
                }
                else if (result.product.id == Purchases.Pearl1)
                {
                    TakeYourMoneyPopup.Show(transform, CurrencyType.Pearl, 5000);
                    Analytics.Transaction(result.product.id, new decimal(0.9), "USD");
                }
                else if (result.product.id == Purchases.Pearl2)
                {
                    TakeYourMoneyPopup.Show(transform, CurrencyType.Pearl, 12500);
                    Analytics.Transaction(result.product.id, new decimal(1.9), "USD");
                }
            }
            else
            {
                Debug.Log("Product " + result.product.id + " purchase Failed");
            }
        }

        /// <summary>
        /// Removes only the two handlers added in OnEnableIAP and does not touch the manager's
        /// IsInited state.
        /// </summary>
        void OnDisableIAP()
        {
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;

            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
        }

        /// <summary>
        /// If the manager is not initialised yet, a tap only starts Init and buys nothing, so the
        /// player must tap again. The other three buy methods follow the same pattern with their
        /// own product id.
        /// </summary>
        public void BuyDiamonds1()
        {
            PlayButtonSound();

            if (SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(Purchases.Diamonds1);
            else
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
        }

        public void BuyDiamonds2()
        {
            PlayButtonSound();

            if (SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(Purchases.Diamonds2);
            else
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
        }

        public void BuyPearl1()
        {
            PlayButtonSound();

            if (SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(Purchases.Pearl1);
            else
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
        }

        public void BuyPearl2()
        {
            PlayButtonSound();

            if (SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(Purchases.Pearl2);
            else
                SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
        }
        #endregion

        #region Store

        /// <summary>
        /// Builds the skin grid on the first activation; later activations reuse the items already
        /// created.
        /// </summary>
        void OnEnableStore()
        {
            if (!SkinTab.IsFilled)
                SkinTab.FillGrid();
        }

        /// <summary>
        /// With false it restarts the equipped skin's animation; with true it does nothing.
        /// </summary>
        public void SkinsActive(bool b)
        {
            if(!b)
                SkinTab.PlayAnimationOnUsed();
        }
        #endregion

        #region Boost

        void OnEnableBoost()
        {
            if (!BoostTab.IsFilled)
                BoostTab.Fill();
        }

        #endregion

        /// <summary>
        /// The click plays only when play is true, and the default lets a call with no argument
        /// make the sound.
        /// </summary>
        public void PlayButtonSound(bool play = true)
        {
            if (play) SoundManager.PlaySound(Sounds.Buttons);
        }

        /// <summary>
        /// Static version for SkinsTab and BoostTab, which are plain serializable classes and hold
        /// no ShopUI reference.
        /// </summary>
        public static void PlayButtonSoundSt()
        {
            SoundManager.PlaySound(Sounds.Buttons);
        }

        /// <summary>
        /// Detaches every handler attached in OnEnable, so the static SDK events never call into a
        /// disabled or destroyed shop.
        /// </summary>
        void OnDisable()
        {
            OnDisableIAP();
            removeChartBoostCallbacks();
        }
    }

    /// <summary>
    /// Three boost panels, each with an upgrade level from 0 to 5 stored under Prefs.BoostUpPre
    /// followed by the boost index.
    /// </summary>
    [System.Serializable]
    public class BoostTab
    {
        public VerticalLayoutGroup Panel;

        public GameObject BoostPanelPrefab;
        public Sprite[] BoostImages;
        public Sprite[] BoostNameImages;

        /// <summary>
        /// Tables for one boost, indexed by its current level. Prices[level] is the pearl cost of
        /// the next upgrade and Adds[level] is the duration text shown for it, so levels 0 to 4
        /// each need an entry.
        /// </summary>
        [System.Serializable]
        public class BoostInfo {

            public string[] Adds;
            public int[] Prices;
        }

        public BoostInfo[] BoostInfos;

        public string[] Descriptions;

        /// <summary>
        /// Set at the end of Fill; OnEnableBoost checks it so the panels are instantiated only
        /// once.
        /// </summary>
        [HideInInspector]
        public bool IsFilled;

        /// <summary>
        /// Panels created by Fill, indexed by boost id so UpgradeBoost can refresh the panel that
        /// was clicked.
        /// </summary>
        [Header("Boost bonus")]
        BoostUpgrades[] BoostPanels;

        /// <summary>
        /// Always instantiates three panels. The count is fixed rather than taken from the arrays,
        /// so BoostImages, BoostNameImages and BoostInfos each need at least three entries.
        /// </summary>
        public void Fill()
        {
            BoostPanels = new BoostUpgrades[3];

            for (int i = 0; i < 3; i++)
            {
                var bpanel = GameObject.Instantiate(BoostPanelPrefab);
                // Passing false keeps the prefab's local layout values, so the VerticalLayoutGroup
                // can position the panel.
                bpanel.transform.SetParent(Panel.transform, false);

                BoostUpgrades panel = bpanel.GetComponent<BoostUpgrades>();

                panel.BoostImage.sprite = BoostImages[i];

                panel.BoostNameImage.sprite = BoostNameImages[i];
                panel.BoostNameImage.SetNativeSize();


                int upgradeVal = PlayerPrefsElite.GetInt(Prefs.BoostUpPre + i.ToString());
                // The clamp keeps a stored level from indexing past the five progress toggles or
                // the price tables. For example, a stored 7 is shown as level 5, fully upgraded.
                upgradeVal = Mathf.Clamp(upgradeVal, 0, 5);

                if (upgradeVal > 0)
                {
                    for (int j = 0; j < upgradeVal; j++)
                    {
                        panel.UpgradeProgress[j].isOn = true;
                    }
                }

                // Level 5 is the maximum, so the price and description are hidden because no
                // further upgrade exists.
                if (upgradeVal == 5)
                {
                    panel.PricePanel.SetActive(false);
                    panel.Description.gameObject.SetActive(false);
                }
                else
                {
                    // For example, at level 2 the price shown is Prices[2], the cost of reaching
                    // level 3.
                    panel.PriceText.text = BoostInfos[i].Prices[upgradeVal].ToString();
                    panel.Description.text = string.Format("Increase the duration to {0} sec ", BoostInfos[i].Adds[upgradeVal]);
                }

                // Copies the loop index into a local because a for-loop variable is shared across
                // iterations. Capturing i directly would make every listener see its final value,
                // 3.
                var id = i;
                panel.UpgradeButton.onClick.AddListener(() => UpgradeBoost(id));

                BoostPanels[i] = panel;
            }
            IsFilled = true;
        }

        /// <summary>
        /// Charges the pearl price of the next level through CurrencyMenuController.TryBuy, and on
        /// success saves the new level and refreshes the panel. Nothing happens when the controller
        /// instance is null or the purchase is refused.
        /// </summary>
        public void UpgradeBoost(int ind)
        {
            ShopUI.PlayButtonSoundSt();

            int upgradeVal = PlayerPrefsElite.GetInt(Prefs.BoostUpPre + ind.ToString());

            if (CurrencyMenuController.Instance != null)
            {
                if(!CurrencyMenuController.Instance.TryBuy(CurrencyType.Pearl, BoostInfos[ind].Prices[upgradeVal]))
                {
                    return;
                }

                upgradeVal++;
                PlayerPrefsElite.SetInt(Prefs.BoostUpPre + ind.ToString(), upgradeVal);

                // Level n lights the toggle at index n-1; for example, going from 2 to 3 turns on
                // UpgradeProgress[2].
                BoostPanels[ind].UpgradeProgress[upgradeVal-1].isOn = true;
                
                if (upgradeVal == 5)
                {
                    BoostPanels[ind].PricePanel.SetActive(false);
                    BoostPanels[ind].Description.gameObject.SetActive(false);
                }
                else
                {
                    BoostPanels[ind].PriceText.text = BoostInfos[ind].Prices[upgradeVal].ToString();
                    BoostPanels[ind].Description.text = string.Format("Increase the duration to {0} sec", BoostInfos[ind].Adds[upgradeVal]);
                }

                // Logged after the level was raised, so the price is read at upgradeVal-1 to
                // report what was just paid. The pearls value is the balance read back after the
                // purchase.
                Analytics.CustomEvent("UpgradeBoost", new Dictionary<string, object>
                {
                    { "boostid", ind },
                    { "price", BoostInfos[ind].Prices[upgradeVal-1] },
                    { "upgradelvl", upgradeVal },
                    { "pearls", PlayerPrefsElite.GetInt(Prefs.SoftCurrency) }
                });
            }
        }
    }

    /// <summary>
    /// Grid of skins. Each skin's state is stored under Prefs.SkinPre followed by its SkinId, and
    /// the equipped skin's id is stored under Prefs.UsedSkin.
    /// </summary>
    [System.Serializable]
    public class SkinsTab
    {
        public GridLayoutGroup GridLayout;

        public CharSkinItem SkinPrefab;

        public GameObject[] SkinObjects;
        public CharSkinItem[] SkinsArray;

        /// <summary>
        /// Button tints by state: index 0 for the equipped skin, 1 for owned skins (Ready) and 2
        /// for skins not yet bought.
        /// </summary>
        public Color[] Colors;

        [HideInInspector]
        public bool IsFilled;

        /// <summary>
        /// The equipped item. It is set while the grid is filled and whenever a skin becomes Used,
        /// and SkinButtonsCallback sets it back to Ready when another skin is equipped.
        /// </summary>
        CharSkinItem UsedSkin;

        /// <summary>
        /// Creates one grid item for each entry in SkinObjects. Each item is a copy of SkinPrefab
        /// with the skin object nested inside it. The nested object's own CharSkinItem supplies the
        /// price, id and animation and is then destroyed, so the outer item is the only
        /// CharSkinItem left.
        /// </summary>
        public void FillGrid()
        {
            int count = SkinObjects.Length;
            SkinsArray = new CharSkinItem[count];

            int usedSkinId = PlayerPrefsElite.GetInt(Prefs.UsedSkin);
            for (int i = 0; i < count; i++)
            {
                var itemObject = GameObject.Instantiate(SkinPrefab.gameObject);
                // Passing false keeps the item's local layout so the GridLayoutGroup can place it.
                itemObject.transform.SetParent(GridLayout.transform, false);

                SkinsArray[i] = itemObject.GetComponent<CharSkinItem>();

                var obj = GameObject.Instantiate(SkinObjects[i]);
                obj.transform.SetParent(itemObject.transform, false);

                var comp = obj.GetComponent<CharSkinItem>();
                SkinsArray[i].SetPrice(comp);
                SkinsArray[i].SkinId = comp.SkinId;
                SkinsArray[i].SkinAnim = comp.SkinAnim;
                // Destroys only the nested CharSkinItem component, not its game object, so the
                // skin object stays as a child of the item.
                GameObject.Destroy(comp);

                int state = PlayerPrefsElite.GetInt(Prefs.SkinPre + SkinsArray[i].SkinId);
                // A stored 0 becomes NotReady; any other value is cast directly to SkinState.
                SkinsArray[i].State = (SkinState)((state == 0) ? (int)SkinState.NotReady : state);


                // The equipped skin is chosen by matching Prefs.UsedSkin against the id, not by
                // its stored state.
                if (usedSkinId == SkinsArray[i].SkinId)
                {
                    UsedSkin = SkinsArray[i];

                    SkinsArray[i].ButtonText.text = "Used";
                    SkinsArray[i].Button.targetGraphic.color = Colors[0];

                    SkinsArray[i].SetActivePrice(false);

                    SkinsArray[i].SkinAnim.Play();
                }
                else
                {
                    // A skin that is not Ready keeps the prefab's button text, because only the
                    // Ready case overwrites it.
                    if (state == (int)SkinState.Ready)
                        SkinsArray[i].ButtonText.text = "Use";

                    SkinsArray[i].SetActivePrice(!(state == (int)SkinState.Ready));

                    SkinsArray[i].Button.targetGraphic.color = (state == (int)SkinState.Ready) ? Colors[1] : Colors[2];
                }

                // Each iteration captures its own item, so every listener passes its own SkinId.
                var item = SkinsArray[i];
                item.Button.onClick.AddListener(() => SkinButtonsCallback(item.SkinId));
            }
            IsFilled = true;
        }

        /// <summary>
        /// Applies a state to one item's visuals and saves it under Prefs.SkinPre followed by
        /// SkinId. Becoming Used also records the id in Prefs.UsedSkin and starts the animation;
        /// any other state stops it.
        /// </summary>
        void ChangeSkinState(CharSkinItem skin, SkinState state)
        {
            skin.State = state;

            if (state == SkinState.Used)
            {
                UsedSkin = skin;
                PlayerPrefsElite.SetInt(Prefs.UsedSkin, skin.SkinId);

                skin.ButtonText.text = "Used";
                skin.Button.targetGraphic.color = Colors[0];

                skin.SetActivePrice(false);

                skin.SkinAnim.Play();
            }
            else
            {
                skin.SkinAnim.Stop();

                if (state == SkinState.Ready)
                    skin.ButtonText.text = "Use";

                skin.SetActivePrice(!(state == SkinState.Ready));

                skin.Button.targetGraphic.color = (state == SkinState.Ready) ? Colors[1] : Colors[2];
            }

            PlayerPrefsElite.SetInt(Prefs.SkinPre + skin.SkinId, (int)state);
        }

        /// <summary>
        /// Finds the item with the given id by linear search. A Used skin does nothing, a NotReady
        /// skin must first be paid for in its own currency and price, and a Ready skin is equipped
        /// for free. Equipping sets the previous UsedSkin to Ready before marking the new skin
        /// Used.
        /// </summary>
        public void SkinButtonsCallback(int id)
        {
            ShopUI.PlayButtonSoundSt();

            int i = 0;
            for (; i < SkinsArray.Length; i++)
            {
                if (SkinsArray[i].SkinId == id)
                    break;
            }

            var skin = SkinsArray[i];

            if (skin.State == SkinState.Used)
                return;

            if (skin.State == SkinState.NotReady)
            {
                // Without a currency controller nothing can be charged, so the tap is ignored.
                if (CurrencyMenuController.Instance != null)
                {
                    if (!CurrencyMenuController.Instance.TryBuy(skin.UsedCurrency, skin.Price))
                    {
                        return;
                    }

                    Analytics.CustomEvent("BuySkin", new Dictionary<string, object>
                    {
                        { "skinid", id },
                        { "price", skin.Price },
                        { "pearls", PlayerPrefsElite.GetInt(Prefs.SoftCurrency) }
                    });
                }
                else return;
            }

            ChangeSkinState(UsedSkin, SkinState.Ready);
            ChangeSkinState(skin, SkinState.Used);
        }

        /// <summary>
        /// Restarts the equipped skin's animation, and is skipped when no item matched the saved
        /// id.
        /// </summary>
        public void PlayAnimationOnUsed()
        {
            if (UsedSkin != null)
                UsedSkin.SkinAnim.Play();
        }
    }

    /// <summary>
    /// Plain container for the login, share and invite button references set in the Inspector.
    /// </summary>
    [System.Serializable]
    public class FBButtonsShop
    {
        public Button LoginButton;
        public Button ShareButton;
        public Button InviteButton;
    }
}
