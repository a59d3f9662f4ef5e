/*
 * Lerp stores a quadratic Bézier curve and its start time. Each Tick evaluates the curve at the
 * elapsed fraction, passes the point to lerpDelegate, and calls arriveDelegate once t reaches 1.
 */
using UnityEngine;

namespace Marathon {
	public class BezierController {

		public delegate void LerpDelegate(Vector3 pos);
		public delegate void ArriveDelegate();

		public Vector3 startPos;
		public Vector3 endPos;
		public Vector3 controlPoint;
		public float duringTime;

		private float startTime;
		private bool isLerping;

		public LerpDelegate lerpDelegate;
		public ArriveDelegate arriveDelegate;

		public BezierController () {
	
		}

		public void Lerp(Vector3 start, Vector3 end, Vector3 cp, float time){
			isLerping = true;
			duringTime = time;
			startTime = Time.time;

			startPos = start;
			endPos = end;
			controlPoint = cp;
		}

		public void Tick(){
			if (isLerping) {
				// Example: with a duration of 2 and 1 second elapsed, t = 0.5, so v = 0.25·start +
				// 0.5·control + 0.25·end.
				float t = (Time.time - startTime) / duringTime;
				Vector3 v = Mathf.Pow (1f - t, 2f) * startPos + 2f * t * (1f - t) * controlPoint + Mathf.Pow (t, 2f) * endPos;
				lerpDelegate (v);

				if (t >= 1f) {
					isLerping = false;
					arriveDelegate ();
				}
			}
		}
	}	
}
