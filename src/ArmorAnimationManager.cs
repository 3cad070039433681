using UnityEngine;

public class ArmorAnimationManager : MonoBehaviour {
	
	private Animator animator;
	private AnimatorStateInfo basicLayerCurrentState;
	
	private IdleState idleState;
	
	private void Awake()
	{
		animator = GetComponent<Animator>();
	}
	
	public void SetAnimatorActive(bool state)
	{
		// Так нужно для того чтобы шлем не заостанавливался в промежуточном положении
        // старой анимации, а доигрывал до пустого места под конец
		if(idleState != IdleState.idle0)
		{
			SetIdleState(IdleState.idle0);
		}
		animator.enabled = state;
	}
	
	public void SetIdleState(IdleState state)
	{
		idleState = state;
		animator.SetInteger("State", (int)idleState);
	}	
}
