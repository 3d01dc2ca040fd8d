/*
 * Tiles the sprite into a grid of child copies covering its scaled bounds. Awake clones one
 * template per cell and then destroys the template. When isFADE_OBJECT is set, the children carry
 * Fader and the original renderer is hidden.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
public class RepeatSpriteBoundary : MonoBehaviour
{
    SpriteRenderer sprite;
    public bool isFADE_OBJECT;

    Vector2 spriteSize;
    GameObject childPrefab;
    SpriteRenderer childSprite;
    GameObject child;

    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();

        // One tile's unscaled size: bounds 6 wide at scale 3 gives a tile 2 wide.
        spriteSize = new Vector2(sprite.bounds.size.x / transform.localScale.x,
                                 sprite.bounds.size.y / transform.localScale.y);

        childPrefab = new GameObject();
        childSprite = childPrefab.AddComponent<SpriteRenderer>();

        if (isFADE_OBJECT)
            childPrefab.AddComponent<Fader>();

        childPrefab.transform.position = transform.position;
        childSprite.sortingLayerID = sprite.sortingLayerID;
        childSprite.sortingOrder = sprite.sortingOrder;
        childSprite.sprite = sprite.sprite;

        // With that tile, i runs 0, 1 and 2, since 3×2 is not below 6. The tiles step left and
        // down from the object's position.
        for (int j = 0; j * spriteSize.y < Mathf.Round(sprite.bounds.size.y); j++)
        {

            for (int i = 0; i * spriteSize.x < Mathf.Round(sprite.bounds.size.x); i++)
            {

                child = Instantiate(childPrefab);
                child.transform.position = transform.position -
                                           new Vector3(spriteSize.x * i, spriteSize.y * j, 0);

                child.transform.parent = transform;
            }
        }
        Destroy(childPrefab);

        if (isFADE_OBJECT)
            sprite.enabled = false;

        sprite.sortingOrder = sprite.sortingOrder - 1;
    }
}
