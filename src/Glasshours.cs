/*
 * Spins the hourglass one full turn over 180 frames each time StartRotation is called, then snaps
 * it back to identity rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Spine.Unity;
using Spine;

public class Glasshours : MonoBehaviour {

		public Quaternion originalRotation;

		void Start(){
			originalRotation = Quaternion.identity;
		}

		public void StartRotation () {
		
			StartCoroutine (RotateGlassHours());
		
		}

		public IEnumerator RotateGlassHours(){
			// 180 frames of 2 degrees each add up to 360 degrees.
			for (int i = 0; i < 180; i++) {
				transform.Rotate (0, 0, 2);
				yield return null;
			}
			transform.rotation = originalRotation;
			yield return null;
		}
}
