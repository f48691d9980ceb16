/*
 * Maps named character animations onto Animator parameters and plays a pooled death effect.
 * SetAnimation first clears the death and applause flags and then sets the speed, idle or jump
 * parameters for the chosen type; FixedUpdate clears the jump flag once the jump state is playing,
 * so each jump plays once.
 */
using UnityEngine;
using AdvancedInspector;
using PathologicalGames;

[AdvancedInspector]
public class SetCharacterAnimation : MonoBehaviour {
	[Inspect]
	public Transform humanDeathEffect;

	[Inspect]
	public Animator ani;
	/// <summary>
	/// Compared against the full path hash of the current state on layer 0, so the state and layer
	/// names must match the controller.
	/// </summary>
	int jumpAniHash = Animator.StringToHash("Base Layer.Standing_Jump");
	AnimatorStateInfo curAniStateInfo;

	public enum AnimationType{
		Walk,Run,Jump,Idle_SittingOnGround,Idle_LeaningAgainstWall,
		Idle_SexyDance,Idle_CrossedArms,Idle,
		Idle_Random,Idle_Wave,HandsOnHips,Idle_WipeMouth,Applause
	}

	[HideInInspector]
	public Transform ownTrans;
	SpawnPool effectPool;

	void Awake(){
		ownTrans = transform;
		ani = ownTrans.GetComponentInChildren<Animator>();
	}

	void Start(){
		effectPool = PathologicalGames.PoolManager.Pools[MyPoolList.Effects.ToString()];

		ani.SetFloat("Speed_f",1);
	}

	void FixedUpdate(){
		curAniStateInfo = ani.GetCurrentAnimatorStateInfo(0);

		if(curAniStateInfo.fullPathHash == jumpAniHash){
			// Waiting until the transition ends keeps the jump from being cut off before it has
			// started.
			if(!ani.IsInTransition(0)){
				ani.SetBool("Jump_b",false);
			}
		}
	}

	public void SetDeath(){
		ani.SetBool("Death_b",true);

		// The effect comes from the Effects pool fetched in Start, so SetDeath must not run before
		// Start.
		var tsf= effectPool.Spawn(humanDeathEffect);
		tsf.position = ownTrans.position;
		tsf.rotation = ownTrans.rotation;
	}

	public void SetAnimation(AnimationType aType){
		// Clearing these first means any new animation also brings the character out of death or
		// applause.
		ani.SetBool("Death_b",false);
		ani.SetBool("Applause_b",false);

		switch(aType){	
		case AnimationType.Walk:
			ani.SetFloat("Speed_f",1);
			break;
		case AnimationType.Run:
			ani.SetFloat("Speed_f",2);
			break;
		case AnimationType.Jump:
			ani.SetBool("Jump_b",true);
			break;
		case AnimationType.Idle_SittingOnGround:
			ani.SetFloat("Speed_f",0);
			ani.SetFloat("Idle_f",0);
			break;
		case AnimationType.Idle_LeaningAgainstWall:
			ani.SetFloat("Speed_f",0);
			ani.SetFloat("Idle_f",1);
			break;
		case AnimationType.Idle_SexyDance:
			ani.SetFloat("Speed_f",0);
			ani.SetFloat("Idle_f",2);
			break;
		case AnimationType.Idle_CrossedArms:
			ani.SetFloat("Speed_f",0);
			ani.SetFloat("Idle_f",3);
			break;
		case AnimationType.Idle:
			ani.SetFloat("Speed_f",0);
			ani.SetFloat("Idle_f",4);
			break;
		case AnimationType.Idle_Wave:
			ani.SetFloat("Speed_f",0);
			ani.SetFloat("Idle_f",5);
			break;
		case AnimationType.HandsOnHips:
			ani.SetFloat("Speed_f",0);
			ani.SetFloat("Idle_f",6);
			break;
		case AnimationType.Idle_WipeMouth:
			ani.SetFloat("Speed_f",0);
			ani.SetFloat("Idle_f",7);
			break;
		case AnimationType.Applause:
			ani.SetFloat("Speed_f",0);
			// The integer overload excludes its upper bound, so the applause variant is a whole
			// number from 0 to 4.
			ani.SetFloat("Applause_f",Random.Range(0,5));
			ani.SetBool("Applause_b",true);
			break;
		case AnimationType.Idle_Random:
			// The integer roll is 0 to 5, giving a standing idle with Idle_f from 0 to 5.
			switch(Random.Range(0,6)){
			case 0:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",0);
				break;
			case 1:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",1);
				break;
			case 2:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",2);
				break;
			case 3:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",3);
				break;
			case 4:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",4);
				break;
			case 5:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",5);
				break;
			case 6:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",6);
				break;
			case 7:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",7);
				break;
			case 8:
				ani.SetFloat("Speed_f",1);
				break;
			default:
				ani.SetFloat("Speed_f",0);
				ani.SetFloat("Idle_f",4);
				break;
			}
			break;
		}
	}
}
