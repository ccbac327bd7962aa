/*
 * Update converts the pointer to world space each frame and stores its movement since the previous
 * frame; OnMouseDrag moves the transform by that movement, so the object follows the pointer.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
	public class DraggableTransform : MonoBehaviour {
		private Vector2 mousePreviousWorld;
		private Vector2 mouseDeltaWorld;
		private Camera mainCamera;

		void Start () {
			mainCamera = Camera.main;
		}

		void Update () {
            Vector2 mousePixel = Input.mousePosition;
			Vector2 mouseWorld = mainCamera.ScreenToWorldPoint(new Vector3(mousePixel.x, mousePixel.y, -mainCamera.transform.position.z));

			mouseDeltaWorld = mouseWorld - mousePreviousWorld;
			mousePreviousWorld = mouseWorld;
		}

		void OnMouseDrag () {
			transform.Translate(mouseDeltaWorld);
		}
	}

}
