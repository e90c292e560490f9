/*
 * Sends CubeTrans1 and CubeTrans2 endlessly along paths built from their own HOPath components,
 * facing along the path, at a constant speed with each lap taking 150 seconds.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;

/// <summary>
/// Tween targets to different combinations of paths
/// </summary>
public class HOPathDemoBrain : MonoBehaviour
{
    public Transform CubeTrans1, CubeTrans2;
	
	void Start () {
		HOTween.Init(true, true, true);
		// Loops(-1) repeats the tween without end.
		HOTween.To(
			CubeTrans1, 150f,
			new TweenParms().Prop(
				"position", CubeTrans1.GetComponent<HOPath>().MakePlugVector3Path().OrientToPath()
			).Loops(-1).Ease(EaseType.Linear)
		);
		HOTween.To(
			CubeTrans2, 150f,
			new TweenParms().Prop(
				"position", CubeTrans2.GetComponent<HOPath>().MakePlugVector3Path().OrientToPath()
			).Loops(-1).Ease(EaseType.Linear)
		);
	}
	
	void Update () {
	
	}
}
