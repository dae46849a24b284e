/*
 * Generate shows a random entry of sprites on the required SpriteRenderer; it runs at Start and
 * can be called again, and an empty array keeps the current sprite.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RandomSprite : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public Sprite[] sprites;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        Generate();
    }

    public void Generate()
    {
        if (sprites.Length == 0) return;
        spriteRenderer.sprite = sprites[Random.Range(0, sprites.Length)];
    }

    private void Update()
    {
        
    }
}
