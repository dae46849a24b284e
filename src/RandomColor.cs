/*
 * Sets this object's sprite color once at start: with a chance of invisibleProbability percent it
 * becomes fully transparent, otherwise it takes a random entry of colors.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;


[RequireComponent(typeof(SpriteRenderer))]
public class RandomColor : MonoBehaviour
{


    [Range(0, 100)]
    public int invisibleProbability = 30;
    SpriteRenderer spriteRenderer;
    public Color[] colors;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        Generate();
    }


    public void Generate()
    {
        // Integer Random.Range(0, 100) returns 0 to 99, so a value of 30 hides the sprite on 30 of
        // 100 outcomes and 0 never hides it.
        if (invisibleProbability > 0 && UnityEngine.Random.Range(0, 100) < invisibleProbability)
        {
            spriteRenderer.color = Color.clear;
            return;
        }
        int randomIndex = Random.Range(0, colors.Length);

        if (colors.Length != 0)
        {
            spriteRenderer.color = colors[randomIndex];
        }

    }

    private void Update()
    {
        
    }
}
