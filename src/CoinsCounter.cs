using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coins count on the object tagged "coins".
/// </summary>
public class CoinsCounter : MonoBehaviour
{
    public Text CoinsText;
    public GameObject CoinPrefab;

    void Start()
    {
        SetCoins();
    }

    public void SetCoins()
    {
        CoinsText.text = UserPrefs.totalCoins.ToString();
    }

    /// <summary>
    /// Flies count coins from startPosition to the counter, then shows the new total.
    /// </summary>
    public void CoinsEffect(int count, Vector2 startPosition)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject coin = Instantiate(CoinPrefab, transform.parent);
            coin.GetComponent<RectTransform>().anchoredPosition = startPosition;
            coin.GetComponent<CoinsMovment>().Finalposition = GetComponent<RectTransform>().anchoredPosition;
        }
        SetCoins();
    }
}
