using UnityEngine;

public class Skull_Sprite : MonoBehaviour
{
	private void Awake()
	{
		this.skullUp = base.transform.position;
		this.skullDown = base.transform.position;
		this.skullUp.y = this.skullUp.y + 0.05f;
		this.skullDown.y = this.skullDown.y - 0.05f;
	}

	private void Update()
	{
		bool flag = this.up;
		if (flag)
		{
			bool flag2 = base.transform.position.y < this.skullUp.y - 0.001f;
			if (flag2)
			{
				base.transform.position = Vector2.Lerp(base.transform.position, this.skullUp, 10f * Time.deltaTime);
			}
			else
			{
				this.up = false;
			}
		}
		bool flag3 = !this.up;
		if (flag3)
		{
			bool flag4 = base.transform.position.y > this.skullDown.y + 0.001f;
			if (flag4)
			{
				base.transform.position = Vector2.Lerp(base.transform.position, this.skullDown, 10f * Time.deltaTime);
			}
			else
			{
				this.up = true;
			}
		}
	}

	private Vector3 skullUp;

	private Vector3 skullDown;

	private bool up = true;
}
