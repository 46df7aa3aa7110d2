/*
 * Makes the MainMenu object's CanvasGroup fully opaque whenever the animator enters this state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMenuBehaviour : StateMachineBehaviour {
   public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
   		GameObject.Find("MainMenu").GetComponent<CanvasGroup>().alpha = 1.0f;
   }

}
