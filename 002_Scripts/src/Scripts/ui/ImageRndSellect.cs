/*
 * Picks a random sprite for this object's Image on Awake and applies the colors at the same index
 * to the optional text and shadow.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageRndSellect : MonoBehaviour
{
    [SerializeField] Sprite[] sprites;
    [SerializeField] Color[] textColors;
    [SerializeField] Color[] textShadowColors;
    [SerializeField] Text text;
    [SerializeField] Text textShadow;
    void Awake()
    {
        // The integer overload of Random.Range excludes the maximum, so the index runs from 0 to
        // Length - 1. Both color arrays must be at least as long as sprites whenever their texts
        // are assigned.
        var valToShaw = Random.Range(0, sprites.Length);
        GetComponent<Image>().sprite = sprites[valToShaw];
        if(text != null) text.color = textColors[valToShaw];
        if (textShadow != null) textShadow.color = textShadowColors[valToShaw];
    }
}
