/*
 * Counts coins picked up in a run. Each AddCoins call adds the current multiplier to
 * GameVariables.Coins. After enough pickups the multiplier rises, and a radial image shows
 * progress toward the next step.
 */
using UnityEngine;
using UnityEngine.UI;
using ElnoLia;

public class CoinManager : MonoBehaviour
{

    public static CoinManager Instance;

    public Animation CoinAnimation;
    public Text CurrentCoins;
    public Text LimitCoins;

    public Image CoinFactorRadial;
    public Text CoinFactorText;

    private int _counter;
    private int[] _coinsBeforeFactor = new int[] { 15, 30, 50, 100 };
    private int _currentFactor = 1;

    private void Awake()
    {
        Instance = this;
        CurrentCoins.text = "0";
    }

    /// <summary>
    /// Does nothing until Awake has set Instance.
    /// </summary>
    public static void AddCoins()
    {
        if (Instance != null)
        {
            GameVariables.Coins += Instance._currentFactor;
            Instance.ChangeUI();
        }
    }

    private void ChangeUI()
    {
        _counter++;

        // Thresholds are indexed by factor minus one: 15 pickups raise the factor from 1 to 2, 30
        // more raise it to 3, then 50 more to 4. At 4 this check fails and the factor stops
        // rising.
        if (_currentFactor < _coinsBeforeFactor.Length)
        {

            if (_counter != _coinsBeforeFactor[_currentFactor - 1])
            {
                CoinFactorRadial.fillAmount = ((float)_counter) / _coinsBeforeFactor[_currentFactor - 1];
            }
            else
            {
                CoinFactorText.text = (++_currentFactor) + " x";
                _counter = 0;
                CoinFactorRadial.fillAmount = 0f;
            }
        }
        CurrentCoins.text = GameVariables.Coins.ToString();

        CoinAnimation.Play();
    }
}
