/*
 * Moves a pooled enemy between ground tiles at random times. OnSpawned registers it with the tile
 * manager and starts IAI, which loops: wait a random time, then call RightMove or LeftMove with
 * equal odds. Each picks one of two directions; if that differs from curDir the enemy only turns,
 * otherwise it jumps onto a Ground or EnemySpawn tile through JumpTween and SetTweens.
 * CharacterTouch halts moves until despawn.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EnemyCharacterController : MonoBehaviour {

	public Transform ownTrans;

	public TweenPosition moveXZTween;
	public TweenPosition moveYTween;

	public float waitMoveMin = 3;
	public float waitMoveMax = 10;


	/** 현재 캐릭터가 바라보고 있는 방향 */
	MyCharacterDirection curDir = MyCharacterDirection.Up;


	/** 게임 타일 관리자 */
	GroundTileManager gtManager;

	/** 현재 캐릭터가 존재하고 있는 타일 */
	public GroundTile curTile;

	/********** 애니메이션 **********/
	public Animator ani;
	AnimatorStateInfo curAniStateInfo;
	int jumpAniHash = Animator.StringToHash("Base Layer.RunningJump");


	/** 타일의 오른쪽으로 이동하겠는지 유무 */
	bool isRightMove;

	bool isPlayerTouch;


	/** 게임 타일 매니저를 할당시킨다 */
	void Awake() {
		gtManager = SA.Common.Pattern.Singleton<GroundTileManager>.Instance;
	}



	void Start() {
		moveXZTween.worldSpace = true;
	}

	void OnSpawned() {
		gtManager.AddEnemy ( this );
		StartCoroutine ( IAI() );
	}

	void OnDespawned() {
		// Pooled instances are reused, so the touch flag is cleared and the AI coroutine stopped
		// here; OnSpawned starts a fresh one.
		isPlayerTouch = false;
		StopAllCoroutines ();
	}

	IEnumerator IAI() {


		bool loop = true;
		yield return new WaitForSeconds ( 0.1f );
		ani.SetBool("Walk_b", true);
		curTile = gtManager.GetGroundTile ( ownTrans.position.x, ownTrans.position.z );
		// loop is never cleared, so only StopAllCoroutines ends this coroutine.
		while ( loop ) {

			float wait = Random.Range ( waitMoveMin, waitMoveMax );
			yield return new WaitForSeconds( wait );
			// After CharacterTouch the waits go on, but no move is made until despawn resets the
			// flag.
			if ( !isPlayerTouch )
			{

				if ( Random.Range ( 0, 2 ) == 0 ) RightMove ();
				else LeftMove ();
			}
		}

	}


	/// <summary>
	/// Aims moveXZTween at the next tile and plays it from the current position, then adopts
	/// nextTile as curTile. If either tile is a moving one, the target is one tileWidth from the
	/// enemy itself, along X when isRightMove and Z otherwise, with y from nextTile; e.g. tileWidth
	/// 2 at (4,1,6) moving right gives (6, y, 6).
	/// </summary>
	void SetTweens( GroundTile nextTile ) {
		/** 움직이는 타일에서 멈추더라도, 다시 출발지점으로 물결처럼 치며 사라지는 효과 */
		if ( ( curTile && ( curTile.tileType == GroundTileType.MovingGround_X || curTile.tileType == GroundTileType.MovingGround_Z ) ) ||
		    ( nextTile && ( nextTile.tileType == GroundTileType.MovingGround_X || nextTile.tileType == GroundTileType .MovingGround_Y || nextTile.tileType == GroundTileType.MovingGround_Z ) ) ) {

			if ( isRightMove ) {

				/** 이동할 타일이 없다면 예측 가능한 y값으로 만들어준다 ( 수명이 다되어 화면 밖으로 사라지는 경우 ) */
				moveXZTween.to = new Vector3( ownTrans.position.x + gtManager.tileWidth, nextTile ? nextTile.GetTileRootGlobalPos().y : ownTrans.position.y, ownTrans.position.z );
			}
			else {

				moveXZTween.to = new Vector3( ownTrans.position.x, nextTile ? nextTile.GetTileRootGlobalPos().y : ownTrans.position.y, ownTrans.position.z + gtManager.tileWidth );
			}
		}
		/** 이외의 일반적인 경우 */
		else {

			// Static tiles: land on the tile's top center; without a tile, step one tileWidth at
			// the same height.
			if ( nextTile ) {

				/** 해당 타일이 유효한 타일일 경우 */
				moveXZTween.to = nextTile.GetTileRootGlobalPos();
			}
			else {

				/** 무효 타일일 경우 */
				if ( isRightMove ) {
					moveXZTween.to = ownTrans.position + new Vector3( gtManager.tileWidth, 0, 0 );
				}
				else {
					moveXZTween.to = ownTrans.position + new Vector3( 0, 0, gtManager.tileWidth );
				}
			}
		}

		moveXZTween.from = ownTrans.position;

		moveXZTween.ResetToBeginning();
		moveXZTween.PlayForward();

		curTile = nextTile;
	}

	void JumpTween( MyCharacterDirection dir ) {

		moveYTween.ResetToBeginning();
		moveYTween.PlayForward();

		switch( dir ) {
		case MyCharacterDirection.Left:

			ownTrans.rotation = Quaternion.Euler ( 0, 270, 0 );
			break;
		case MyCharacterDirection.Up:

			ownTrans.rotation = Quaternion.Euler ( 0, 0, 0 );
			break;
		case MyCharacterDirection.Right:

			ownTrans.rotation = Quaternion.Euler ( 0, 90, 0 );
			break;
		case MyCharacterDirection.Down:

			ownTrans.rotation = Quaternion.Euler ( 0, 180, 0 );
			break;
		}

		curDir = dir;
	}

	public void LeftMove() {

		bool isEast = Random.Range ( 0 , 2) == 0 ? true : false;
		MyCharacterDirection dir = isEast ? MyCharacterDirection.Right : MyCharacterDirection.Left;
		// A new facing uses up the call: the enemy only turns with a hop, and must draw the same
		// direction on a later call to move.
		if ( dir != curDir )
		{
			/** 현재 캐릭터가 바라보고 있는 방향과 터치해서 움직이려는 방향이 다를 때 */
			JumpTween ( dir );
			return;
		}


		GroundTile tile = gtManager.GetNextGroundTile ( isEast, false, ownTrans.position.x, ownTrans.position.z );
		// No tile in that direction: nothing happens, not even a hop.
		if ( !tile ) return;

		if ( tile.tileType == GroundTileType.Ground ||
		    tile.tileType == GroundTileType.EnemySpawn ) {

			JumpTween ( dir );
			isRightMove = false;
			SetTweens( tile );
		}
		else { 

			// Any other tile type blocks the move: the enemy hops in place with its rotation set
			// here, and curDir is left unchanged.
			ownTrans.rotation = Quaternion.Euler ( 0, isEast ? 0 : 180, 0 );
			moveYTween.ResetToBeginning();
			moveYTween.PlayForward();
		}
	}

	public void RightMove() {

		bool isSouth = Random.Range ( 0 , 2) == 0 ? true : false;
		MyCharacterDirection dir = isSouth ? MyCharacterDirection.Down : MyCharacterDirection.Up;
		if ( dir != curDir )
		{
			/** 현재 캐릭터가 바라보고 있는 방향과 터치해서 움직이려는 방향이 다를 때 */
			JumpTween ( dir );
			return;
		}

		GroundTile tile = gtManager.GetNextGroundTile ( isSouth, true, ownTrans.position.x, ownTrans.position.z );
		if ( !tile ) return;

		if ( tile.tileType == GroundTileType.Ground ||
		    tile.tileType == GroundTileType.EnemySpawn ) {
			JumpTween ( dir );
			isRightMove = true;
			SetTweens( tile );
		}
		else { 
			ownTrans.rotation = Quaternion.Euler ( 0, isSouth ? 90 : 270, 0 );
			moveYTween.ResetToBeginning();
			moveYTween.PlayForward();
		}
	}

	public void CharacterTouch() {
		isPlayerTouch = true;
		ani.SetBool ("Walk_b", false);
	}
}
