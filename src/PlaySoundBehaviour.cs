/*
 * Plays the sound named soundName through AudioManager whenever the animator enters this state.
 */
using UnityEngine;

public class PlaySoundBehaviour : StateMachineBehaviour
{
    public string soundName;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Singleton<AudioManager>.instance.PlaySound(soundName);
    }
}
