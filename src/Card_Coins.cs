/*
 * Holds a card's price in coins and in red, yellow, blue and green gems.
 */
using UnityEngine;
using UnityEngine.UI;

public class Card_Coins : MonoBehaviour {

	public int priceCoins;

	public int priceRed;

	public int priceYellow;

	public int priceBlue;

	public int priceGreen;
}
