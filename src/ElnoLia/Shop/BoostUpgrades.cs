/*
 * Holds inspector references for one boost upgrade panel: images, model anchor, slider, texts,
 * progress toggles and the upgrade button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElnoLia.Shop
{
    public class BoostUpgrades : MonoBehaviour
    {

        public Image BoostImage;
        public Image BoostNameImage;

        public Transform ModelPlace;

        public Slider UpgradesSlider;

        public Text Description;
        public Text PriceText;

        public Toggle[] UpgradeProgress;

        public Button UpgradeButton;
        public GameObject PricePanel;

    }
}
