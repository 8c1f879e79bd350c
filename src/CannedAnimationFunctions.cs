using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CannedAnimationFunctions : MonoBehaviour {
	public Animation myAnimation;
	public Animation cameraAnimation;
	public float myAnimationLength;

	/// <summary>
	/// Parks the chapter's animations at the given time in seconds, written as text ("0.0").
	/// </summary>
	public virtual void gotoAndStop(string inValue)
	{
		float time = UnityBuiltins.parseFloat(inValue);
		sampleAt(myAnimation, time);
		sampleAt(cameraAnimation, time);
	}

	public virtual void sampleAt(Animation animation, float time)
	{
		if (animation == null) return;
		foreach (AnimationState state in animation)
		{
			state.time = time;
		}
		animation.Sample();
	}
}
