using UnityEngine;
using PathologicalGames;

/// <summary>
/// One grid cell. It puts pooled tile and item objects under tileRoot according to its type, runs
/// the moving-tile tweens, and tests whether the player stands on it.
/// </summary>
public class GroundTile : MonoBehaviour 
{

	/** 타일의 X축 번호 */
	public int columIndex_X;
	/** 타일의 Y축 번호 */
	public int rowInndex_Z;
	/** 타일 자신의 트랜스폼 */
	public Transform ownTrans;


	/** 타일의 종류 */
	public GroundTileType tileType;
	/** 타일 위에 올라가는 아이템의 종류 */
	public GroundItemType itemType;


	/** 게임 타일 매니저 */
	GroundTileManager _gtManager;


	/** 경로를 탐색하는 경우에 판정에 넣어줄 수 있는지 여부*/
	public bool isPath;

	/** 타일을 밟았을 때 보여지는 트위닝 */
	public TweenPosition bounceTween;

	/** tileRoot의 트윈 */
	public TweenPosition moveTweenXZ;
	/** 기둥의 트윈 */
	public TweenPosition moveTweenY;


	/** 스폰된 타일 자신 */
	Transform spawnedTile;

	/** 스폰된 아이템 */
	Transform spawnedItem;

	/** 타일의 루트 객체 */
	public Transform tileRoot;


	public float moveTweenDurationMin;
	public float moveTweenDurationMax;

	Transform moveTweenXZTrans;
	Transform moveTweenYTrans;

	float allowHeight;

	GroundTileSize tileSize;

	bool isRotated;

	/// <summary>
	/// Random.Range(moveDelayMax, moveDelayMin) is used below, so with the defaults the delay falls
	/// between 1.5 and 3 seconds.
	/// </summary>
	public float moveDelayMax = 1.5f;
	public float moveDelayMin = 3f;

	GroundTileManager gtManager {
		get {
			if ( !_gtManager ) {
				_gtManager = SA.Common.Pattern.Singleton<GroundTileManager>.Instance;
			}
			return _gtManager;
		}
	}



	void Start() {
		moveTweenXZTrans = moveTweenXZ.transform;
		moveTweenYTrans = moveTweenY.transform;
	}



	void CheckBonusItem() {

		// Two random draws are compared, so a larger probabilityBonusItem makes a bonus more
		// likely.
		if ( gtManager.GetRandomValue ( 0, gtManager.probabilityBonusItem ) > gtManager.GetRandomValue ( 0, 100 ) ) {

			/** 보너스 아이템 생성 */
			itemType = GroundItemType.Bonus;
			SetTilePosition ( spawnedItem = gtManager.GetItem ( GroundItemType.Bonus ), false, Random.Range( 0, 4 ) );
		}
	}

	/** 해당 타일에 타입별 타일을 셋팅한다 */
	public void SetTileType( GroundTileType type, bool checkBonusItem ) {
		
		// Set tileType first, because SetTilePosition reads it to set up the sinking depth for
		// MovingGround_Y.
		tileType = type;
		switch ( type ) {

		case GroundTileType.Ground:

			/** 최초 타일 */
			SetTilePosition ( spawnedTile = gtManager.GetTile ( GroundTileType.Ground ), true, Random.Range ( 0, 4 ) );
			if ( checkBonusItem ) {
				CheckBonusItem ();
			}
			break;
		case GroundTileType.FixedObstacle:

			/** 고정 장애물 */
			itemType = GroundItemType.FixedObstacle;
			SetTilePosition ( spawnedTile = gtManager.GetTile ( GroundTileType.Ground ), true, Random.Range ( 0, 4 ) );
			SetTilePosition ( spawnedItem = gtManager.GetItem ( GroundItemType.FixedObstacle ), false, Random.Range( 0, 4 ) );
			break;
		case GroundTileType.EnemySpawn:

			/** 적 캐릭터 생성 영역 ( 적 캐릭터가 생성될 장소 ) */
			itemType = GroundItemType.Enemy;
			SetTilePosition ( spawnedTile = gtManager.GetTile ( GroundTileType.EnemySpawn ), true, Random.Range ( 0, 4 ) );


			// Uses the tileSize set by the call above. This object is not stored in spawnedItem,
			// so DespawnTile does not return it.
			Transform enemyBed = gtManager.GetItem ( GroundItemType.Enemy );
			Vector3 localPos = new Vector3( 0, tileSize.height, 0 );
			enemyBed.localPosition = ownTrans.position + localPos;
			break;
		case GroundTileType.MovingGround_X:

			/** X축 방향으로 이동하는 타일 */
			SetTilePosition ( spawnedTile = gtManager.GetTile ( GroundTileType.MovingGround_X ), true, Random.Range ( 0, 2 ) == 0 ? 1 : 3 );
			if ( checkBonusItem ) {
				CheckBonusItem ();
			}
			SetMoving();
			break;
		case GroundTileType.MovingGround_Y:

			/** Y축 방향으로 이동하는 타일 */
			SetTilePosition ( spawnedTile = gtManager.GetTile ( GroundTileType.MovingGround_Y ), true, Random.Range ( 0, 4 ) );
			if ( checkBonusItem ) {
				CheckBonusItem ();
			}
			SetMoving();
			break;
		case GroundTileType.MovingGround_Z:

			/** Z축 방향으로 이동하는 타일 */
			SetTilePosition ( spawnedTile = gtManager.GetTile ( GroundTileType.MovingGround_Z ), true, Random.Range ( 0, 2 ) == 0 ? 0 : 2  );
			if ( checkBonusItem ) {
				CheckBonusItem ();
			}
			SetMoving();
			break;
		case GroundTileType.Empty:

			/** 빈 타일 */
			break;
		case GroundTileType.Background:

			/** 배경 */
			SetTilePosition ( spawnedTile = gtManager.GetTile ( GroundTileType.Ground ), true, Random.Range ( 0, 4 ) );
			SetTilePosition ( spawnedItem = gtManager.GetItem( GroundItemType.Decoration ), false, Random.Range( 0, 4 ) );
			break;
		}
	}

	/** 해당 타일을 Despawn 시킨다 */
	public void DespawnTile() {
		// Children go back to the pool before the tile itself. Tweens are rewound and disabled and
		// their transforms zeroed, so a reused tile starts at rest.
		if ( spawnedTile ) {
			gtManager.tilePool.Despawn ( spawnedTile, gtManager.tilePoolTrans );
		}
		if ( spawnedItem ) {
			gtManager.tilePool.Despawn ( spawnedItem, gtManager.tilePoolTrans );
		}


		moveTweenXZ.ResetToBeginning();
		bounceTween.ResetToBeginning();
		moveTweenY.tweenFactor = 0;
		moveTweenY.ResetToBeginning();

		moveTweenXZ.enabled = false;
		bounceTween.enabled = false;
		moveTweenY.enabled = false;



		moveTweenXZTrans.localPosition = moveTweenYTrans.localPosition = Vector3.zero;

		isPath = false;
		itemType = GroundItemType.None;

		spawnedTile = null;
		spawnedItem = null;

		gtManager.tilePool.Despawn ( ownTrans );

		// With tileSize cleared, GetTileRootGlobalPos falls back to a height of 1.
		tileSize = null;
	}

	/** 보너스 아이템만 Despawn 시킨다 ( 플레이어가 보너스 아이템을 습득할 때 ) */
	public void DespawnBonusItem() {

		if ( spawnedItem && itemType == GroundItemType.Bonus) {
			gtManager.tilePool.Despawn ( spawnedItem, gtManager.tilePoolTrans );
			spawnedItem = null;
		}
	}

	/** 장애물이나 배경만 벗겨낸다 ( 겨울 특수 스킬 사용시 ) */
	public void DespawnObstacleNBackground() {
		// Only the item goes away. The tile becomes plain Ground, and its ground object stays.
		if ( itemType == GroundItemType.FixedObstacle || tileType == GroundTileType.Background ) {

			if ( spawnedItem ) {
				gtManager.tilePool.Despawn ( spawnedItem, gtManager.tilePoolTrans );
				spawnedItem = null;
			}
			tileType = GroundTileType.Ground;
		}
	}

	/** 타일 안에 플레이어가 들어왔을 때 */
	public void PlayerTouch() {

		bounceTween.ResetToBeginning();
		bounceTween.PlayForward();
	}

	void SetTilePosition( Transform spawnObjectTrans, bool isTile, int rotate ) {

		// Parented under tileRoot so the object rides along with the tile's tweens.
		spawnObjectTrans.parent = tileRoot;

		// Place the tile before any item. Item height reads the tileSize set here, and on a fresh
		// tile it is still null.
		if ( isTile ) {

			tileSize = spawnObjectTrans.GetComponent<GroundTileSize>();
			spawnObjectTrans.localPosition = Vector3.zero;
			allowHeight = tileSize.height;

			if ( tileType == GroundTileType.MovingGround_Y ) {

				// Sinks by height minus SeaLevel plus 4. For example, height 3 with SeaLevel 1
				// gives a drop of 6.
				moveTweenY.to = -Vector3.up * ( allowHeight - MyCharacterController.SeaLevel + 4 );
				moveTweenY.ResetToBeginning();
			}
		}
		else {

			spawnObjectTrans.localPosition = new Vector3( 0, tileSize.height, 0 );
		}

		// Index 0..3 maps to 0/90/180/270°. At 90° and 270° a tile sets isRotated, which swaps
		// widthX and widthZ in CheckTileBoundary; an item keeps the tile's. Any other index gives 0°
		// and leaves isRotated unchanged.
		bool tileRotated = isRotated;
		float rotateNum = 0;
		switch ( rotate ) {
		case 0:

			rotateNum = 0;
			isRotated = false;
			break;
		case 1:

			rotateNum = 90;
			isRotated = true;
			break;
		case 2:

			rotateNum = 180;
			isRotated = false;
			break;
		case 3:

			rotateNum = 270;
			isRotated = true;
			break;
		}
		if ( !isTile ) {
			isRotated = tileRotated;
		}
		spawnObjectTrans.rotation = Quaternion.Euler ( 0, rotateNum, 0 );
	}

	void SetMoving() {
		if ( tileType == GroundTileType.MovingGround_X ) {

			moveTweenXZ.from = Vector3.zero;
			// Travel is one tileWidth along +X from tileRoot's rest at local zero. The duration and
			// delay are drawn again each time.
			moveTweenXZ.to = Vector3.right * gtManager.tileWidth;
			moveTweenXZ.duration = Random.Range ( moveTweenDurationMin, moveTweenDurationMax );
			moveTweenXZ.delay = Random.Range ( moveDelayMax, moveDelayMin );
			moveTweenXZ.ResetToBeginning();
			moveTweenXZ.PlayForward();
		}
		else if ( tileType == GroundTileType.MovingGround_Z ) {

			moveTweenXZ.from = Vector3.zero;
			moveTweenXZ.to = Vector3.forward * gtManager.tileWidth;
			moveTweenXZ.duration = Random.Range ( moveTweenDurationMin, moveTweenDurationMax );
			moveTweenXZ.delay = Random.Range ( moveDelayMax, moveDelayMin );
			moveTweenXZ.ResetToBeginning();
			moveTweenXZ.PlayForward();
		}
		else if ( tileType == GroundTileType.MovingGround_Y ) {

			moveTweenY.ResetToBeginning();
			moveTweenY.duration = Random.Range ( moveTweenDurationMin, moveTweenDurationMax );
			moveTweenY.delay = Random.Range ( moveDelayMax, moveDelayMin );
			moveTweenY.PlayForward();
		}
	}

	/** 타일의 중심부의 월드좌표 */
	public Vector3 GetTileRootGlobalPos() {
		// With no tile object (Empty or despawned), a height of 1 is assumed.
		if ( tileSize ) {
			return tileRoot.position + Vector3.up * tileSize.height;
		}
		else {

			return tileRoot.position + Vector3.up * 1;
		}
	}

	/** 해당 타일이 플레이어가 움직인 타일인지를 확인하는 메서드 */
	public bool CheckTileBoundary( Transform playerPos ) {		

		/** X와 Z 값만 비교한다 */
		if ( Mathf.Abs ( tileRoot.position.x - playerPos.position.x ) <= ( isRotated ? tileSize.widthZ : tileSize.widthX ) + gtManager.allowDistanceFromTile &&
		   ( allowHeight - Mathf.Abs ( moveTweenYTrans.localPosition.y ) ) >= 0 &&
		   Mathf.Abs ( tileRoot.position.z - playerPos.position.z ) <= ( isRotated ? tileSize.widthX : tileSize.widthZ ) + gtManager.allowDistanceFromTile ) {

			return true;
		}
		return false;
	}


}
