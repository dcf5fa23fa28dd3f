/*
 * Plain data holder for one card: sprite, ID, and face-up and matched flags that start false.
 */
using UnityEngine;

public class Card {

    public Card()
    {
        isFaceUp = false;
        isMatched = false;
    }

    public bool isFaceUp { get; set; }
    public bool isMatched { get; set; }
    public Sprite sprite { get; set; }
    public int ID { get; set; }
}
