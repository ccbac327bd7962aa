/*
 * Bobs the object up and down by 0.05 units around its starting position, easing toward each end.
 */
using UnityEngine;

public class Skull_Sprite : MonoBehaviour
{
	private void Awake()
	{
		skullUp = transform.position;
		skullDown = transform.position;
		skullUp.y = skullUp.y + 0.05f;
		skullDown.y = skullDown.y - 0.05f;
	}

	private void Update()
	{
		if (up)
		{
			// Lerp never quite reaches its target, so the 0.001 margin is what flips the
			// direction; assigning a Vector2 also sets z to 0.
			if (transform.position.y < skullUp.y - 0.001f)
			{
				transform.position = Vector2.Lerp(transform.position, skullUp, 10f * Time.deltaTime);
			}
			else
			{
				up = false;
			}
		}
		if (!up)
		{
			if (transform.position.y > skullDown.y + 0.001f)
			{
				transform.position = Vector2.Lerp(transform.position, skullDown, 10f * Time.deltaTime);
			}
			else
			{
				up = true;
			}
		}
	}

	private Vector3 skullUp;

	private Vector3 skullDown;

	private bool up = true;
}
