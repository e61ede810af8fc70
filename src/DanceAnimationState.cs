/*
 * In every frame of this state, maps AvatarsManager.danceSpeed linearly onto animator speed: 0
 * gives minSpeed, 1 gives maxSpeed.
 */
using UnityEngine;


public class DanceAnimationState : StateMachineBehaviour {

	public float minSpeed = .1f;
	public float maxSpeed = 2;


	 override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.speed = minSpeed + (maxSpeed - minSpeed) * AvatarsManager.danceSpeed;
	}
	
}
