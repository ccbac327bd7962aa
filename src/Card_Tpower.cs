/*
 * Holds a card's prices in coins and four colours, each zero by default.
 */
using UnityEngine;



public class Card_Tpower : MonoBehaviour
{
    public int priceCoins = 0;
    public int priceRed = 0;
    public int priceYellow = 0;
    public int priceBlue = 0;
    public int priceGreen = 0;

}
