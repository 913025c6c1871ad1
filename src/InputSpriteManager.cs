/*
 * At start, picks one sprite at random from collectibleSprites, shows it on this object's
 * SpriteRenderer and exposes it as chosenSprite.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class InputSpriteManager : MonoBehaviour
{

    SpriteRenderer renderer;

    System.Random random = new System.Random();
    public List<Sprite> collectibleSprites;

    [HideInInspector]
    public Sprite chosenSprite;

    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        // Next(Count) returns 0 to Count - 1; with an empty list, indexing at 0 throws.
        chosenSprite = collectibleSprites[random.Next(collectibleSprites.Count)];
        renderer.sprite = chosenSprite;

    }
}
