/*
 * Keeps VideoController's count of playing animations for one animator state. Entering adds one,
 * and the first completion or leaving the state removes it, with isPlaying allowing only one
 * removal per entry.
 */
using UnityEngine;

public class VideoConrolBehaviour : StateMachineBehaviour {

	bool isPlaying = true;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		isPlaying = true;
		VideoController.AddAnimationToList ();
	}
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (stateInfo.normalizedTime >= 1) 
			// looping animation
		{
			if (isPlaying) 
			{
				isPlaying = false;
				VideoController.RemoveAnimationFromList ();
			}
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (isPlaying)
		{
			VideoController.RemoveAnimationFromList ();
		}
	}
}
