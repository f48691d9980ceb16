/*
 * Drives the player's hero across a tile grid and handles its deaths and revives. LeftMove and
 * RightMove, from the arrow keys or other callers, ask GroundTileManager for the next tile,
 * advance a grid index, and start the horizontal and jump tweens through SetTweens.
 * MoveTweenFinish then checks curTile's type to allow the next move, test a moving tile's bounds,
 * or end the run; it also collects bonus items and parents the hero to the tile. SetGameOver
 * either lets physics drop the hero into the sea or plays a short hop, and both paths end in
 * InvokeDeath, which tells UIManager. A timeout raises the sea through seaLevelUpTween, and
 * SetAlive puts the hero back on a tile and lowers the sea again; in multiplayer each move and
 * death is sent through MultigameManager. SetInital resets position, camera, sea and flags for a
 * new round.
 */
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class MyCharacterController : MonoBehaviour {

    /// <summary>
    /// Static, so every instance shares it; Update and CheckFalling both compare the hero's Y
    /// against it.
    /// </summary>
    public static float SeaLevel = -1.5f; // 바닷속에 들어갔다고 판정되는 Y축 위치.

    public UIManager uiManager; // 적절한 곳에서 초기화 필요.

    public Transform ownTrans;
    public Transform characterSpawnPos;

    public TweenPosition moveXZTween;
    public TweenPosition moveYTween; // 점프하기 위해 필요. ( Bezier Curve를 쓰려다 직선으로 해도 되서 Tween으로 바꿈 )
    /// <summary>
    /// Grid indices of the hero, set from the manager's initial indices in SetInital; an accepted
    /// RightMove adds one to X and an accepted LeftMove adds one to Z, and nothing here decreases
    /// them.
    /// </summary>
    public int curPosIndexX;
    public int curPosIndexZ;

    public Transform deathEffectPref;
    public Transform ghosteffectPref;

    private SpawnPool effectPool;

    public Rigidbody rig;
    public SmoothTransformConstraint seaSTC;
    public SmoothTransformConstraint camSTC;

    public bool isGameOver;

    // For 90 turn
    public TweenRotation camYRotateTween;

    // For Sea rise
    private Transform seaTrans;
    /// <summary>
    /// Read once in Start; SetInital puts the sea back at this height under the hero.
    /// </summary>
    private float seaInitalHeight;
    public HudTextManager hTextManager;
    public Color hTextColor;

    // 죽었어도 살 기회가 있을 때. Sea를 올렸다 내렸다 하기 위해서.
    public TweenPosition seaLevelUpTween;

    // For Multi
    private MultigameManager mgManager;

    /// <summary>
    /// Gate for LeftMove and RightMove: cleared when a move starts or the run ends, and set again
    /// by MoveTweenFinish, CheckBoundary or AliveState.
    /// </summary>
    public bool isReadyToMove = true;
    /// <summary>
    /// Direction of the last accepted move (true means +X); it decides the camera turn and the axis
    /// SetTweens steps along.
    /// </summary>
    private bool isRightMove = true;

    // Shop
    private GroundTileManager gtManager;
    private PlayerShopManager pShop;
    /// <summary>
    /// Flipped each time seaLevelUpTween finishes, so true means the sea is currently raised.
    /// </summary>
    private bool seaUpState;
    /// <summary>
    /// Set by SetAlive on a MovingGround_Y tile so a hero left below sea level is not drowned at
    /// once; cleared by the next move attempt.
    /// </summary>
    private bool justAlive;

    private Transform spawnedCharacter;
    private SetCharacterAnimation cAnim;

    /// <summary>
    /// curTile is null when a move goes off the grid; beforeTile keeps the previous tile for
    /// SetAlive.
    /// </summary>
    private GroundTile curTile;
    private GroundTile beforeTile;
    private Transform spawendDeathEffect;

    private void Awake() {
        gtManager = SA.Common.Pattern.Singleton<GroundTileManager>.Instance;
        pShop = SA.Common.Pattern.Singleton<PlayerShopManager>.Instance;

        // Lets this controller swap the hero's model whenever the shop's selected character
        // changes.
        PlayerShopManager.OnChangePlayerIndex += OnChangePlayerCharacter;
    }

    private void Start() {
        // World-space tweening matches the world positions SetTweens writes into from and to.
        moveXZTween.worldSpace = true;
        effectPool = PoolManager.Pools[MyPoolList.Effects.ToString()];

        seaTrans = seaSTC.transform;
        seaInitalHeight = seaTrans.position.y;

        mgManager = SA.Common.Pattern.Singleton<MultigameManager>.Instance;
    }

    /// <summary>
    /// The drowning check runs only while the run is live; the keys are read even after game over,
    /// but the moves themselves return early unless isReadyToMove is set.
    /// </summary>
    private void Update() {
        if (!isGameOver) {
            if (ownTrans.position.y < MyCharacterController.SeaLevel) {
                // Right after a revive on a MovingGround_Y tile the hero may sit below sea level;
                // the drowning check is skipped until the next move clears justAlive, and the keys
                // below still work.
                if (!justAlive) {
                    SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Water);
                    SetGameOver(false);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow)) LeftMove();
        else if (Input.GetKeyDown(KeyCode.RightArrow)) RightMove();
    }

    private void OnChangePlayerCharacter(int index) {
        // The previous model is returned to the shop before the new one is fetched, so only one
        // model hangs under characterSpawnPos.
        if (spawnedCharacter)
            pShop.DespawnPlayerItem(spawnedCharacter);

        spawnedCharacter = pShop.GetCharacterItem(index, false);
        // The new model is parented under the spawn point and its local transform reset, so it
        // sits exactly on the hero.
        spawnedCharacter.parent = characterSpawnPos;

        spawnedCharacter.localPosition = Vector3.zero;
        spawnedCharacter.localScale = Vector3.one;
        spawnedCharacter.localRotation = Quaternion.Euler(0, 0, 0);

        cAnim = spawnedCharacter.GetComponent<SetCharacterAnimation>();
        cAnim.SetAnimation(SetCharacterAnimation.AnimationType.Idle);
    }

    public void SetInital() {
        // Stops a running CheckFalling, so a reset during a fall does not later spawn effects or
        // call InvokeDeath.
        StopAllCoroutines();

        if (cAnim) cAnim.SetAnimation(SetCharacterAnimation.AnimationType.Idle);

        // Kinematic with no gravity, so only the tweens move the hero.
        rig.isKinematic = true;
        rig.useGravity = false;

        ownTrans.parent = gtManager.tileSpawnRoot;

        // If the camera turn last played in reverse, Toggle flips it forward first, so
        // ResetToBeginning samples the start pose rather than the end pose.
        if (camYRotateTween.direction == AnimationOrTween.Direction.Reverse)
            camYRotateTween.Toggle();

        camYRotateTween.ResetToBeginning();
        camYRotateTween.enabled = false;

        isRightMove = true;

        curPosIndexX = gtManager.initPosIndexX;
        curPosIndexZ = gtManager.initPosIndexZ;

        // Facing +X matches isRightMove being true.
        ownTrans.rotation = Quaternion.Euler(0, 90, 0);
        ownTrans.position = gtManager.GetInitalPos();

        // The sea and camera constraints are switched off while their transforms are moved under
        // the hero's new X and Z, and then switched back on.
        seaSTC.enabled = false;
        seaTrans.position = new Vector3(ownTrans.position.x, seaInitalHeight, ownTrans.position.z);
        seaSTC.enabled = true;

        camSTC.enabled = false;
        Vector3 camPos = camSTC.transform.position;
        camPos = new Vector3(ownTrans.position.x, camPos.y, ownTrans.position.z);
        camSTC.transform.position = camPos;
        camSTC.enabled = true;

        // The starting tile must be known before the first move, because SetTweens and SetAlive
        // read curTile.
        curTile = gtManager.GetGroundTile(curPosIndexX, curPosIndexZ);

        isReadyToMove = true;

        isGameOver = false;

        justAlive = false;
        seaUpState = false;

        // Sea Rise Tween
        if (seaLevelUpTween.direction == AnimationOrTween.Direction.Reverse)
            seaLevelUpTween.Toggle();

        seaLevelUpTween.ResetToBeginning();
        seaLevelUpTween.enabled = false;
    }

    /// <summary>
    /// Restarts the vertical hop from its start; it plays with every move and alone when a move is
    /// blocked by a Background tile.
    /// </summary>
    private void JumpTween() {
        SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Jumping);

        moveYTween.ResetToBeginning();
        moveYTween.PlayForward();
    }

    private void SetTweens(GroundTile nextTile) {
        Vector3 movePosition;

        // If the hero leaves or enters a moving tile, the target is one tileWidth from the hero's
        // own position along the move axis, and only Y comes from the next tile's root (or stays
        // the same with no tile); for example, at x 4 with tileWidth 2, a right move aims for x 6.
        if ( (curTile && (curTile.tileType == GroundTileType.MovingGround_X || curTile.tileType == GroundTileType.MovingGround_Z) ) || 
             (nextTile && (nextTile.tileType == GroundTileType.MovingGround_X || nextTile.tileType == GroundTileType.MovingGround_Y || nextTile.tileType == GroundTileType.MovingGround_Z) ) ) {

            if (isRightMove) movePosition = new Vector3(ownTrans.position.x + gtManager.tileWidth, nextTile ? nextTile.GetTileRootGlobalPos().y : ownTrans.position.y, ownTrans.position.z);
            else 
                movePosition = new Vector3(ownTrans.position.x, nextTile ? nextTile.GetTileRootGlobalPos().y : ownTrans.position.y, ownTrans.position.z + gtManager.tileWidth);
        }
        else if (nextTile) {
            // For a fixed tile the hero lands exactly on its root.
            movePosition = nextTile.GetTileRootGlobalPos();
        }
        else {
            // With no tile the hero still steps one width into empty space, and MoveTweenFinish
            // then finds a null curTile and starts the fall.
            if (isRightMove) movePosition = ownTrans.position + new Vector3(gtManager.tileWidth, 0, 0);
            else movePosition = ownTrans.position + new Vector3(0, 0, gtManager.tileWidth);
        }

        moveXZTween.from = ownTrans.position;
        moveXZTween.to = movePosition;

        moveXZTween.ResetToBeginning();
        moveXZTween.PlayForward();

        JumpTween();

        // The tile being left is kept so SetAlive can return to it.
        beforeTile = curTile;
        curTile = nextTile;
    }

    private void SendMultiGameData(MyCharacterDirection dir, bool isAlive) {
        // Single-player games send nothing; otherwise the direction, position, alive flag and
        // current distance are packed and handed to MultigameManager.
        if (uiManager.isSingleMode) return;

        MultiGameData multiGameData;
        multiGameData = new MultiGameData();
        multiGameData.jumpDir = dir;
        multiGameData.position = ownTrans.position;
        multiGameData.isAlive = isAlive;
        multiGameData.distance = uiManager.curdistance;

        mgManager.SendMyGameData(multiGameData);
    }

    public void GoToMenu() {
        // Leaving to the menu is reported to the other players as a not-alive state.
        SendMultiGameData(MyCharacterDirection.Left, false);
    }

    public void LeftMove() {
        if (!isReadyToMove) return;
        justAlive = false;

        // The second argument is false here and true in RightMove.
        GroundTile nextTile = gtManager.GetNextGroundTile(true, false, ownTrans.position.x, ownTrans.position.z);

        // A Background tile blocks the move: the hero turns and hops in place, with no distance,
        // index change or network message, and isReadyToMove stays set.
        if (nextTile && nextTile.tileType == GroundTileType.Background) {
            ownTrans.rotation = Quaternion.Euler(0, 0, 0);
            JumpTween();

            return;
        }

        uiManager.AddDistance();
        SendMultiGameData(MyCharacterDirection.Left, true);

        // Unparenting from the current tile's root keeps the hero from being carried by the tile
        // while it jumps away.
        ownTrans.parent = gtManager.tileSpawnRoot;
        isReadyToMove = false;

        curPosIndexZ++;
        ownTrans.rotation = Quaternion.Euler(0, 0, 0);

        // The camera turns only when the direction changes: right to left plays forward here, and
        // left to right plays it in reverse in RightMove.
        if (isRightMove) {
            camYRotateTween.PlayForward();
        }

        isRightMove = false;

        SetTweens(nextTile);
    }

    public void RightMove() {
        if (!isReadyToMove) return;

        GroundTile nextTile = gtManager.GetNextGroundTile(true, true, ownTrans.position.x, ownTrans.position.z);
        justAlive = false;

        if (nextTile && nextTile.tileType == GroundTileType.Background) {
            ownTrans.rotation = Quaternion.Euler(0, 90, 0);
            JumpTween();

            return;
        }

        uiManager.AddDistance();
        SendMultiGameData(MyCharacterDirection.Right, true);

        // Only a right move notifies the tile manager.
        gtManager.CharacterRightMove();

        ownTrans.parent = gtManager.tileSpawnRoot;
        isReadyToMove = false;

        curPosIndexX++;
        ownTrans.rotation = Quaternion.Euler(0, 90, 0);

        if (!isRightMove) {
            camYRotateTween.PlayReverse();
        }

        isRightMove = true;

        SetTweens(nextTile);
    }

    // Move진행 중에 Tile을 이동하지 않으면 EmptyTile에서 호출됨.
    public void MoveTweenFinish() {
        // Ignored once the run has ended, for example when a spike trigger fired during the jump.
        if (isGameOver) return;

        // Landing nowhere means a fall.
        if (!curTile) {
            SetGameOver(true);
            return;
        }

        switch (curTile.tileType) {
            // Fixed tiles allow the next move at once and notify the tile.
            case GroundTileType.Ground:
            case GroundTileType.FixedObstacle:
            case GroundTileType.EnemySpawn:
                if (!isGameOver) isReadyToMove = true;
                curTile.PlayerTouch();

                break;
            // A moving tile may have shifted during the jump, so the hero must still be within its
            // bounds.
            case GroundTileType.MovingGround_X:
            case GroundTileType.MovingGround_Z:
                CheckBoundary();
                break;
            // MovingGround_Y allows the next move with no bounds check and no PlayerTouch.
            case GroundTileType.MovingGround_Y:
                if (!isGameOver) isReadyToMove = true;
                break;
            // The hero landed on an empty cell; a neighbouring moving tile (at indexX, indexZ - 1
            // after a right move, or indexX - 1, indexZ + 1 after a left move) of the matching
            // type becomes curTile if the hero is within its bounds, otherwise the hero falls.
            case GroundTileType.Empty:
                int indexX = curTile.columIndex_X;
                int indexZ = curTile.rowInndex_Z;

                if (isRightMove) {
                    GroundTile nextTile = gtManager.GetGroundTileLocalIndexZ(indexX, indexZ - 1);

                    if ( nextTile && nextTile.tileType == GroundTileType.MovingGround_Z) {
                        curTile = nextTile;
                        CheckBoundary();
                    } else {
                        // In the right-move branch the fall is skipped while justAlive is set.
                        if (!justAlive) SetGameOver(true);
                    }

                } else {
                    GroundTile nextTile = gtManager.GetGroundTileLocalIndexZ(indexX - 1, indexZ + 1);

                    if (nextTile && nextTile.tileType == GroundTileType.MovingGround_X) {
                        curTile = nextTile;
                        CheckBoundary();
                    } else {
                        SetGameOver(true);
                    }
                }
                break;

            default:
                break;
        }

        // curTile cannot be null here because that case returned earlier; a bonus gives +1 in
        // single mode and +2 otherwise, plus a coin.
        if (curTile.itemType == GroundItemType.Bonus) {
            curTile.DespawnBonusItem();
            // 보너스 스코어.
            hTextManager.AddText( uiManager.isSingleMode ? "+1" : "+2", hTextColor, 1f);
            SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Coin);
            uiManager.AddCoin();
        }

        //스파이크에 안 닿았으면 타일에 붙임.
        if (!isGameOver) ownTrans.parent = curTile.tileRoot;
    }

    private void CheckBoundary() {
        // The tile decides whether the hero's transform lies on it; outside its bounds means a
        // fall.
        if (curTile.CheckTileBoundary(ownTrans)) {
            isReadyToMove = true;
            curTile.PlayerTouch();
        } else {
            SetGameOver(true);
        }
    }

    public void TouchObstacle() {
        SetGameOver(false);
    }

    // A spike (the FixedObstacle item of a tile) or an enemy ends the run; the enemy stops.
    private void OnTriggerEnter(Collider other) {
        if (isGameOver) return;

        // An enemy is told about the contact before the run ends.
        EnemyCharacterController enemy = other.GetComponentInParent<EnemyCharacterController>();
        if (enemy) enemy.CharacterTouch();

        GroundTile tile = other.GetComponentInParent<GroundTile>();
        // A tile collider ends the run only when the tile's item is FixedObstacle.
        if (enemy || (tile && tile.itemType == GroundItemType.FixedObstacle)) TouchObstacle();
    }

    private void SetGameOver(bool isFalling) {
        // Both flags are set first so Update, MoveTweenFinish and OnTriggerEnter stop acting on
        // this death.
        isGameOver = true;
        isReadyToMove = false;

        if (isFalling) {
            // Falling hands the hero to physics; any other death plays a hop and calls InvokeDeath
            // after 0.3 s, and both send a not-alive Down message.
            StartCoroutine(CheckFalling());
            SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Falling);
        }
        else {
            moveYTween.ResetToBeginning();
            moveYTween.PlayForward();
            Invoke("InvokeDeath", 0.3f);
        }

        SendMultiGameData(MyCharacterDirection.Down, false);
    }

    private IEnumerator CheckFalling() {
        // A death effect left from an earlier death is returned to the pool first.
        if (effectPool.IsSpawned(spawendDeathEffect)) {
            effectPool.Despawn(spawendDeathEffect);
        }

        // Gravity is switched on and the coroutine checks at each frame end until the hero sinks
        // below SeaLevel.
        rig.isKinematic = false;
        rig.useGravity = true;

        bool loop = true;

        while (loop) {
            yield return new WaitForEndOfFrame();

            if (ownTrans.position.y < MyCharacterController.SeaLevel) {
                loop = false;
                SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Water);
            }
        }

        // The hero is frozen again once underwater, and the death effect is placed 1.5 units above
        // it.
        rig.isKinematic = true;
        rig.useGravity = false;

        spawendDeathEffect = effectPool.Spawn(deathEffectPref);
        spawendDeathEffect.position = ownTrans.position + (Vector3.up * 1.5f);

        moveYTween.ResetToBeginning();
        moveYTween.PlayForward();
        // InvokeDeath is called by its name as a string, so renaming that method breaks this call
        // and the one in SetGameOver.
        Invoke("InvokeDeath", 0.3f);
    }

    private void InvokeDeath() {
        if (cAnim) {
            cAnim.SetDeath();
        }

        // Plays the death animation, leaves a ghost effect at the hero, and hands the game-over to
        // UIManager.
        Transform ghost = effectPool.Spawn(ghosteffectPref);
        ghost.position = ownTrans.position;

        uiManager.GameOver();
        SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.MissionFail);
    }

    public void SetTimeOut() {
        // Death랑 비슷함.
        if (isGameOver) return;

        // Unlike SetGameOver, nothing dies yet: the sea is raised, and when that tween finishes
        // OnSealevelUpTweenFinish calls SetGameOver(false).
        isGameOver = true;
        isReadyToMove = false;
        justAlive = false;
        seaLevelUpTween.PlayForward();

        SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Timeup);
    }

    // 바다가 올라왔다가 내려갔거나, 내려왔다가 올라갔거나.
    public void OnSealevelUpTweenFinish() {
        // The first finish after PlayForward makes this true (sea up, hero dies); the finish after
        // PlayReverse makes it false and revives the hero.
        seaUpState = !seaUpState;

        if (seaUpState) {// 바다가 위로 올라온 상태.
            SetGameOver(false);
        } else {// 바다가 아래로 내려간 상태. 다시 Alive한 상태로 돌려야 함.
            AliveState();
        }
    }

    private void AliveState() {
        if (cAnim) {
            cAnim.SetAnimation(SetCharacterAnimation.AnimationType.Idle);
        }

        // Restores control without moving the hero and reports it alive to the other players.
        rig.isKinematic = true;
        rig.useGravity = false;
        isReadyToMove = true;
        isGameOver = false;

        SendMultiGameData(MyCharacterDirection.Down, true);
    }

    // Use This When ADS is done or lose Count is 0
    public void SetAlive() {
        // Only a finished run can be revived.
        if (!isGameOver) return;

        // After a fall off the grid the hero returns to the tile it jumped from.
        if (curTile == null) {
            ownTrans.position = beforeTile.GetTileRootGlobalPos();
            ownTrans.parent = beforeTile.tileRoot;

            curTile = beforeTile;
        }
        else {
            // 이동 중 타일에 부딫혀서 Empty 타일을 거쳐서 갔으면 이전 타일로 이동.
            if (curTile.tileType == GroundTileType.Empty || curTile.tileType == GroundTileType.FixedObstacle) {
                // A death on an empty cell or an obstacle tile also sends the hero back to the
                // previous tile.
                curTile = beforeTile;
            }

            ownTrans.position = curTile.GetTileRootGlobalPos();
            ownTrans.parent = curTile.tileRoot;
        }

        // 뛰어서 MovingGround_Y에서 부딪혔을 경우.
        if (curTile.tileType == GroundTileType.MovingGround_Y) {
            // See the justAlive check in Update.
            justAlive = true;
        }

        // If the sea is raised it is lowered first, and AliveState runs when that tween finishes;
        // otherwise the hero is revived at once.
        if (seaUpState) {
            seaLevelUpTween.PlayReverse();
        }
        else {
            AliveState();
        }
    }
}
