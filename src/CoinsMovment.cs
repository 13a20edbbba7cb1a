/*
 * Slides this UI element's anchored position toward Finalposition at 800 units per second and
 * destroys it 0.45 seconds after Start.
 */
using UnityEngine;

public class CoinsMovment : MonoBehaviour
{
    public Vector2 Finalposition;
    private RectTransform rectTransform;
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        Destroy(this.gameObject, 0.45f);
    }
    void Update()
    {
        rectTransform.anchoredPosition = Vector2.MoveTowards(rectTransform.anchoredPosition, Finalposition, Time.deltaTime * 800);
    }
}
