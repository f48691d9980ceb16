/*
 * Builds and scrolls a grid of pooled ground tiles along X. Each column of tiles is one
 * RowTileData entry in lRowTileData: MakeInitalTile creates the entries at start or reset, and
 * MakeTile creates each new one. CharacterRightMove drops the oldest column and appends a new one,
 * so the list stays a window ordered by column index. MakeTile picks each tile's type from its
 * neighbour in the previous column and the tile just placed, carrying a walkable isPath chain
 * forward. Lookups map grid indices or world positions to tiles through each column's X span and
 * start row, and every random choice goes through GetRandomValue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SA.Common.Pattern;
using AdvancedInspector;

[AdvancedInspector]
public class GroundTileManager : Singleton<GroundTileManager>
{
	#region data param
	/// <summary>
	/// One column of tiles. Position lookups match X in the span from rowXWidthStart (exclusive) to
	/// rowXWidthEnd (inclusive), and lTiles[0] sits at global row startRowIndex.
	/// </summary>
	[System.Serializable]
	[AdvancedInspector]
	public struct RowTileData
	{
		[Inspect] public float rowXWidthStart;
		[Inspect] public float rowXWidthEnd;
		[Inspect] public int startColIndex;
		[Inspect] public int startRowIndex;
		[Inspect] public List<GroundTile> lTiles;
	}

	[Inspect] public MyCharacterController cCtrl;
	[Inspect] public Transform tileSpawnRoot;
	[Inspect] public Transform startPos;
	[Inspect] public float tileWidth;
	/// <summary>
	/// Reciprocal of tileWidth, cached in Start so position lookups can multiply instead of divide.
	/// </summary>
	float invTileWidth;

	[Inspect] public PathologicalGames.SpawnPool tilePool;
	[HideInInspector] public Transform tilePoolTrans;

	[Inspect] public Transform tilePref;
	[Inspect] public Transform[] groundTilePrefs;
	[Inspect] public Transform[] movingTilePrefs;
	[Inspect] public Transform[] bgdDecoPref;
	[Inspect] public Transform[] obstacleItemPref;
	[Inspect] public Transform[] bonusItemPref;
	[Inspect] public Transform[] enemyPrefs;

	[Inspect] public int initPosIndexX = 3;
	[Inspect] public int initPosIndexZ = 3;

	/// <summary>
	/// At start or reset, InitalColumeNum columns are built, each holding MakeRowTileNum tiles.
	/// </summary>
	[Inspect] public int InitalColumeNum = 12;
	[Inspect] public int MakeRowTileNum = 12;

	/// <summary>
	/// Columns 0 through saftyZone are built as plain ground, and the path is seeded in the last of
	/// them.
	/// </summary>
	[Inspect] public int saftyZone = 7;
	[Inspect] public List<RowTileData> lRowTileData = new List<RowTileData> ();
	[Inspect] public int lastColIndex;
	[Inspect] public int lastRowIndex;

	/// <summary>
	/// Per-column budget of non-ground tiles; once it is spent, further non-ground picks turn into
	/// Ground unless a moving-ground revert is pending.
	/// </summary>
	[Inspect] public int allowNotGroundNum = 6;
	[Inspect] public float allowDistanceFromTile = 2.0f;

	/// <summary>
	/// Percent chance that GetRandomType returns Ground before it picks from its argument list.
	/// </summary>
	[Inspect][RangeValue(0, 100)] public int probabilityGroundTile = 70;

	[Inspect] public int probabilityBonusItem;
	[Inspect] public List<EnemyCharacterController> lSpawendEnemy = new List<EnemyCharacterController>();

	bool isSingleMode = true;

	/// <summary>
	/// SetRandomSeedValue fills this buffer. Outside single mode, each GetRandomValue call consumes
	/// one byte, so peers sharing the seed and the call order get the same values.
	/// </summary>
	byte[] randomSeedVal = new byte[500];
	int randomIndex = 0;
	int curRandomIndex = 0;
	#endregion

	/// <summary>
	/// Caches the reciprocal width and the pool transform, then waits for the end of the first
	/// frame before building the grid.
	/// </summary>
	IEnumerator Start ()
	{
		invTileWidth = 1f / tileWidth;
		tilePoolTrans = tilePool.transform;

		yield return new WaitForEndOfFrame ();
		// make 1st position
		MakeInitalTile ();
	}

	/// <summary>
	/// Despawns every tile in every column, clears the list, then clears enemies too.
	/// </summary>
	void DespawnAllTile ()
	{
		for (int i=0; i<lRowTileData.Count; i++) {
			for (int j=0; j<lRowTileData [i].lTiles.Count; j++) {
				lRowTileData [i].lTiles [j].DespawnTile ();
			}
		}
		lRowTileData.Clear ();

		// despawn enemy
		DespawnAllEnemy ();
	}

	void DespawnAllEnemy ()
	{
		// despawn enemy
		for (int i=0; i<lSpawendEnemy.Count; i++) {
			// Skips enemies the pool no longer reports as spawned, so they are not despawned
			// twice.
			if (tilePool.IsSpawned (lSpawendEnemy [i].ownTrans)) {
				tilePool.Despawn (lSpawendEnemy [i].ownTrans, tilePoolTrans);
			}
		}
		lSpawendEnemy.Clear ();
	}

	/// <summary>
	/// Removes enemies, obstacles and backgrounds but keeps the tile grid itself.
	/// </summary>
	public void RemoveAllObstacleNBackground ()
	{
		DespawnAllEnemy ();
		for (int i=0; i<lRowTileData.Count; i++) {
			for (int j=0; j<lRowTileData [i].lTiles.Count; j++) {
				lRowTileData [i].lTiles [j].DespawnObstacleNBackground ();
			}
		}
	}

	public void AddEnemy (EnemyCharacterController ec)
	{
		lSpawendEnemy.Add (ec);
	}

	/// <summary>
	/// Columns 0 through saftyZone are built here from tilePref at row 0, and the rest come from
	/// MakeTile, which reads the last column. Example: saftyZone 7 and InitalColumeNum 12 give
	/// columns 0–7 here and 8–11 from MakeTile. lastRowIndex stays 0 through the safety columns, so
	/// the first MakeTile column lines up with them.
	/// </summary>
	void MakeInitalTile ()
	{
		DespawnAllTile ();
		lastColIndex = 0;
		lastRowIndex = 0;

		// add 1st tile
		int middleRowIndex = (int)(MakeRowTileNum * 0.5f);
		for (int j=0; j<InitalColumeNum; j++) {
			if (j <= saftyZone) {
				RowTileData rtData = new RowTileData ();
				rtData.lTiles = new List<GroundTile> ();
				rtData.startColIndex = lastColIndex;
				rtData.startRowIndex = lastRowIndex;
				rtData.rowXWidthStart = lastColIndex * tileWidth - tileWidth * 0.5f;
				rtData.rowXWidthEnd = rtData.rowXWidthStart + tileWidth;
				for (int i=0; i<MakeRowTileNum; i++) {
					Transform t = tilePool.Spawn (tilePref);
					t.parent = tileSpawnRoot;
					t.localPosition = startPos.localPosition + new Vector3 (tileWidth * j, 0, tileWidth * i);

					GroundTile gt = t.GetComponent<GroundTile> ();
					gt.columIndex_X = lastColIndex;
					gt.rowInndex_Z = i;
					// This is the only path tile in the safety zone: the middle row of its last
					// column, which MakeTile then extends.
					if (j == saftyZone && middleRowIndex == i) {
						gt.isPath = true;
					}
					// The second argument is false for columns up to initPosIndexX and true beyond
					// them.
					gt.SetTileType (GroundTileType.Ground, j <= initPosIndexX ? false : true);

					rtData.lTiles.Add (gt);
				}
				lastColIndex++;
				lRowTileData.Add (rtData);
			} else {
				MakeTile ();
			}

		}

		// The character is set up only after the whole grid exists.
		cCtrl.SetInital ();
	}

	/// <summary>
	/// Spawns a random prefab for the type. FixedObstacle and EnemySpawn also draw from
	/// groundTilePrefs. Empty, Background and unknown types return null. Each prefab array used
	/// must be non-empty.
	/// </summary>
	public Transform GetTile (GroundTileType gtype)
	{
		switch (gtype) {
		case GroundTileType.Ground:
			return tilePool.Spawn (groundTilePrefs [GetRandomValue (0, groundTilePrefs.Length)]);

		case GroundTileType.MovingGround_X:
		case GroundTileType.MovingGround_Y:
		case GroundTileType.MovingGround_Z:
			return tilePool.Spawn (movingTilePrefs [GetRandomValue (0, movingTilePrefs.Length)]);

		case GroundTileType.FixedObstacle:
			return tilePool.Spawn (groundTilePrefs [GetRandomValue (0, groundTilePrefs.Length)]);

		case GroundTileType.EnemySpawn:
			return tilePool.Spawn (groundTilePrefs [GetRandomValue (0, groundTilePrefs.Length)]);

		case GroundTileType.Empty:
			return null;

		// Falls through to default and returns null.
		case GroundTileType.Background:
			// create just background

		default:
			break;
		}
		return null;
	}

	public Transform GetItem (GroundItemType itemType)
	{
		switch (itemType) {
		case GroundItemType.Decoration:
			return tilePool.Spawn (bgdDecoPref [GetRandomValue (0, bgdDecoPref.Length)]);

		case GroundItemType.FixedObstacle:
			return tilePool.Spawn (obstacleItemPref [GetRandomValue (0, obstacleItemPref.Length)]);

		case GroundItemType.Enemy:
			return tilePool.Spawn (enemyPrefs [GetRandomValue (0, enemyPrefs.Length)]);

		case GroundItemType.Bonus:
			return tilePool.Spawn (bonusItemPref [GetRandomValue (0, bonusItemPref.Length)]);
		default:
			break;
		}
		return null;
	}

	/// <summary>
	/// Example with probabilityGroundTile 70: a draw from 0–99 below 70 returns Ground; otherwise
	/// one of gtypes is chosen with equal odds.
	/// </summary>
	GroundTileType GetRandomType (params GroundTileType[] gtypes)
	{
		if (GetRandomValue (0, 100) < probabilityGroundTile) {
			return GroundTileType.Ground;
		}

		return gtypes [GetRandomValue (0, gtypes.Length)];
	}

	/// <summary>
	/// Returns false for an index outside the column, so neighbours past its ends never match.
	/// </summary>
	bool CheckRowTileData (RowTileData rData, int index, GroundTileType gType)
	{
		if (index < 0 || rData.lTiles.Count <= index) {
			return false;
		}

		return rData.lTiles [index].tileType == gType;
	}

	/// <summary>
	/// Builds the next column, which starts one global row above the previous one. Tile k sits at
	/// global row k+lastRowIndex and is typed from prevColGround (same row, previous column) and
	/// prevGround (the tile just placed below). lRowTileData must not be empty.
	/// </summary>
	void MakeTile ()
	{
		int totalRowCount = MakeRowTileNum;
		// => add row
		RowTileData rtData = new RowTileData ();
		rtData.lTiles = new List<GroundTile> ();
		rtData.startColIndex = lastColIndex;
		rtData.startRowIndex = lastRowIndex;
		rtData.rowXWidthStart = lastColIndex * tileWidth - tileWidth * 0.5f;
		rtData.rowXWidthEnd = rtData.rowXWidthStart + tileWidth;

		RowTileData prevRowTileData = lRowTileData [lRowTileData.Count - 1];
		GroundTile prevGround = null;
		// isNeedGround makes the next tile a Ground path tile. isNeedHold, set when MovingGround_Z
		// is chosen, makes the next tile Empty. isNeedRevertMovingGround exempts the current
		// non-ground tile from the budget and clears the hold.
		bool isNeedGround = false;
		bool isNeedHold = false;
		bool isNeedRevertMovingGround = false;

		int currAllowNotGroundNum = allowNotGroundNum;
		int pathGroundIndex = 0;
		for (int k=0; k<totalRowCount; k++) {
			Transform t = tilePool.Spawn (tilePref);
			t.parent = tileSpawnRoot;
			// X and Z come from the column index and the global row; only Y is taken from
			// startPos.
			t.localPosition = new Vector3 (lastColIndex * tileWidth, startPos.localPosition.y, tileWidth * (k + lastRowIndex));
			GroundTile gt = t.GetComponent<GroundTile> ();
			gt.columIndex_X = lastColIndex;
			// Stores the local row k, not the global row.
			gt.rowInndex_Z = k;
			GroundTileType gType = GroundTileType.Ground;
			// ******* check row data
			if (prevRowTileData.startRowIndex + prevRowTileData.lTiles.Count > k + lastRowIndex) {
				GroundTile prevColGround = prevRowTileData.lTiles [k + lastRowIndex - prevRowTileData.startRowIndex];
				if (isNeedGround) {
					gType = GroundTileType.Ground;
					gt.isPath = true;
					isNeedGround = false;
				} else if (isNeedHold) {
					isNeedRevertMovingGround = true;
					gType = GroundTileType.Empty;
				} else if (prevColGround.isPath) {
					gType = GroundTileType.Ground;
					if (k < 2) {
						isNeedGround = true;
					} else if (k == totalRowCount - 1) {
						gt.isPath = true;
					} else if (GetRandomValue (0, 2) == 0) {
						gt.isPath = true;
					} else if (CheckRowTileData (prevRowTileData, k + lastRowIndex + 1 - prevRowTileData.startRowIndex, GroundTileType.MovingGround_X) || currAllowNotGroundNum <= 0) {
						gt.isPath = true;
					} else {
						isNeedGround = true;
					}
				} else if (prevColGround.tileType == GroundTileType.MovingGround_X) {
					isNeedRevertMovingGround = true;
					gType = GroundTileType.Empty;
				} else if (prevGround && prevGround.tileType == GroundTileType.MovingGround_Z) {
					gType = GroundTileType.Empty;
					isNeedRevertMovingGround = true;
				} else if (prevGround && prevGround.isPath) {
					if (GetRandomValue (0, 3) == 0) {
						// check rown data
						if (CheckRowTileData (prevRowTileData, k + lastRowIndex + 1 - prevRowTileData.startRowIndex, GroundTileType.MovingGround_X)) {
							gType = GroundTileType.Empty;
							isNeedRevertMovingGround = true;
						} else {
							gt.isPath = true;
							// Moves the path marker from the tile below onto this one.
							prevGround.isPath = false;
							gType = GroundTileType.Ground;
						}
					} else if (k < 3) {
						gType = GetRandomType (GroundTileType.MovingGround_Y, GroundTileType.FixedObstacle, GroundTileType.EnemySpawn, GroundTileType.Empty, GroundTileType.Background);
					} else {
						gType = GetRandomType (GroundTileType.MovingGround_Z, GroundTileType.MovingGround_Y, GroundTileType.FixedObstacle, GroundTileType.EnemySpawn, GroundTileType.Empty, GroundTileType.Background);
					}
				} else {
					// A left neighbour of type EnemySpawn hits default here, so the tile stays
					// Ground.
					switch (prevColGround.tileType) {
					case GroundTileType.MovingGround_X:
						gType = GroundTileType.Empty;
						isNeedRevertMovingGround = true;
						break;
					case GroundTileType.Ground:
					case GroundTileType.MovingGround_Y:
					case GroundTileType.MovingGround_Z:
					case GroundTileType.FixedObstacle:
					case GroundTileType.Empty:
					case GroundTileType.Background:
						gType = GetRandomType (GroundTileType.MovingGround_X, GroundTileType.MovingGround_Y, GroundTileType.MovingGround_Z, GroundTileType.FixedObstacle, GroundTileType.EnemySpawn, GroundTileType.Empty, GroundTileType.Background);
						// check z move ground next 
						if (gType == GroundTileType.MovingGround_Z) {
							int tIndex = k + lastRowIndex + 1;
							if (prevRowTileData.startRowIndex + prevRowTileData.lTiles.Count > tIndex) {
								if (prevRowTileData.lTiles [tIndex - prevRowTileData.startRowIndex].isPath ||
								   prevRowTileData.lTiles [tIndex - prevRowTileData.startRowIndex].tileType == GroundTileType.MovingGround_X) {
									gType = GetRandomType (GroundTileType.MovingGround_Y, GroundTileType.FixedObstacle, GroundTileType.EnemySpawn, GroundTileType.Empty, GroundTileType.Background);
									break;
								}
							}
							
							isNeedHold = true;
						}
						break;
					default:
						break;

					}
				}
			} else if (prevGround && prevGround.tileType == GroundTileType.MovingGround_Z) {
				gType = GroundTileType.Empty;
				isNeedRevertMovingGround = true;
			}
			else {
				gType = GetRandomType (GroundTileType.MovingGround_X, GroundTileType.MovingGround_Y, GroundTileType.MovingGround_Z, GroundTileType.FixedObstacle, GroundTileType.EnemySpawn, GroundTileType.Empty, GroundTileType.Background);
			}
			// The budget drops for every non-ground pick, even one then forced to Ground. Example
			// with allowNotGroundNum 6: the seventh pick takes the budget to -1 and becomes Ground
			// unless a revert is pending.
			if (gType != GroundTileType.Ground) {
				currAllowNotGroundNum--;
				if (isNeedRevertMovingGround) {
					isNeedHold = false;
					isNeedRevertMovingGround = false;
				} else if (currAllowNotGroundNum < 0) {
					gType = GroundTileType.Ground;
				}
			}

			gt.SetTileType (gType, true);
			rtData.lTiles.Add (gt);
			if (gt.isPath) {
				pathGroundIndex = k;
			}
			prevGround = gt;
		}

		// The next column goes one step further in X and one row higher.
		lastColIndex++;
		lastRowIndex++;
		lRowTileData.Add (rtData);
	}

	/// <summary>
	/// Keeps the column count constant by despawning the oldest column and appending a new one.
	/// </summary>
	public void CharacterRightMove ()
	{
		for (int i=0; i<lRowTileData[0].lTiles.Count; i++) {
			lRowTileData [0].lTiles [i].DespawnTile ();
		}
		lRowTileData.RemoveAt (0);
		MakeTile ();
	}

	/// <summary>
	/// Returns a local position offset from startPos by indices, with no row shift per column.
	/// </summary>
	public Vector3 GetPosition (int indexX, int indexZ)
	{
		return new Vector3 (startPos.localPosition.x + tileWidth * indexX, startPos.localPosition.y,
		                        startPos.localPosition.z + tileWidth * indexZ);
	}

	/// <summary>
	/// Uses a global row. The search stops at the first column whose startColIndex matches, and
	/// returns null if that column has no such row or no column matches.
	/// </summary>
	public GroundTile GetGroundTile (int indexX, int globalIndexZ)
	{
		GroundTile gTile = null;
		for (int i=0; i<lRowTileData.Count; i++) {
			if (lRowTileData [i].startColIndex == indexX) {
				if (lRowTileData [i].startRowIndex <= globalIndexZ) {
					if (lRowTileData [i].lTiles.Count + lRowTileData [i].startRowIndex > globalIndexZ) {
						gTile = lRowTileData [i].lTiles [globalIndexZ - lRowTileData [i].startRowIndex];
					}
				}
				break;
			}
		}
		return gTile;	
	}

	/// <summary>
	/// Same search as above, but indexes the matched column by its local row.
	/// </summary>
	public GroundTile GetGroundTileLocalIndexZ (int indexX, int localIndexZ)
	{
		GroundTile gTile = null;
		for (int i=0; i<lRowTileData.Count; i++) {
			if (lRowTileData [i].startColIndex == indexX) {
				if (0 <= localIndexZ) {
					if (localIndexZ < lRowTileData [i].lTiles.Count) {
						gTile = lRowTileData [i].lTiles [localIndexZ];
					}
				}
				break;
			}
		}
		return gTile;	
	}

	/// <summary>
	/// Example with tileWidth 2, startRowIndex 3 and posZ 7.2: (7.2 − 6 + 1) × 0.5 = 1.1, which
	/// gives index 1. The cast truncates toward zero, so any result between -1 and 0 still gives
	/// index 0.
	/// </summary>
	public GroundTile GetGroundTile (float posX, float posZ)
	{
		GroundTile gTile = null;
		for (int i=0; i<lRowTileData.Count; i++) {
			if (lRowTileData [i].rowXWidthStart < posX && posX <= lRowTileData [i].rowXWidthEnd) {
				int indexTileZ = (int)(( posZ - (lRowTileData [i].startRowIndex) * tileWidth + tileWidth * 0.5f) * invTileWidth);
				if (0 <= indexTileZ) {
					if (indexTileZ < lRowTileData [i].lTiles.Count) {
						gTile = lRowTileData [i].lTiles [indexTileZ];
					}
				}
				break;
			}
		}
		return gTile;
	}

	/// <summary>
	/// Shifts the position one tile along X (isRight) or Z, with the sign set by isForward, then
	/// looks it up as above. It returns null at once when the shifted Z lies below the matched
	/// column.
	/// </summary>
	public GroundTile GetNextGroundTile (bool isForward, bool isRight, float posX, float posZ)
	{
		GroundTile gTile = null;

		if (isRight) {
			posX += isForward ? tileWidth : -tileWidth;
		} else {
			posZ += isForward ? tileWidth : -tileWidth;
		}

		for (int i=0; i<lRowTileData.Count; i++) {
			if (lRowTileData [i].rowXWidthStart < posX && posX <= lRowTileData [i].rowXWidthEnd) {
				float tPosZ = posZ - (lRowTileData [i].startRowIndex) * tileWidth + tileWidth * 0.5f;
				if (tPosZ < 0) {
					return null;
				}
				int indexTileZ = (int)(tPosZ * invTileWidth);
				if (0 <= indexTileZ) {
					if (indexTileZ < lRowTileData [i].lTiles.Count) {
						gTile = lRowTileData [i].lTiles [indexTileZ];
					}
				}
				break;
			}
		}
		return gTile;
	}

	/// <summary>
	/// The tile at global indices (initPosIndexX, initPosIndexZ) must exist in the current window.
	/// </summary>
	public Vector3 GetInitalPos ()
	{
		return GetGroundTile (initPosIndexX, initPosIndexZ).GetTileRootGlobalPos();
	}

	#region common game mode, reset function
	public void SetIsSingleMode (bool isSingleMode)
	{
		this.isSingleMode = isSingleMode;
	}

	[Inspect]
	public void ResetGame ()
	{
		MakeInitalTile ();
	}
	/// <summary>
	/// Advances the sequence start one byte, wrapping after the last one, and restarts reading from
	/// there.
	/// </summary>
	public void SetNextRandomIndex ()
	{
		curRandomIndex++;
		if (curRandomIndex >= randomSeedVal.Length) {
			curRandomIndex = 0;
		}
		randomIndex = curRandomIndex;
	}
	/// <summary>
	/// The seed is the sum of the last character code of each id; an empty id throws and adds 1
	/// instead. Example: "a7" and "b3" give 55 + 51 = 106, in any order. randomIndex restarts at 0,
	/// but curRandomIndex is kept.
	/// </summary>
	public void SetRandomSeedValue (params string[] pIds)
	{
		int seed = 0;
		randomIndex = 0;
		for (int i=0; i<pIds.Length; i++) {
			try {
				seed += Convert.ToInt32 (pIds [i] [pIds [i].Length - 1]);
			} catch (Exception) {
				seed += 1;
			}
		}
		System.Random rm = new System.Random (seed);

		rm.NextBytes (randomSeedVal);
	}
	/// <summary>
	/// Outside single mode, seeds a new System.Random from the current byte, advances randomIndex
	/// with wraparound, and returns a value from min up to max − 1.
	/// </summary>
	public int GetRandomValue (int min, int max)
	{
		if (randomSeedVal == null) {
			return UnityEngine.Random.Range (min, max);
		}
		if (isSingleMode) {
			return UnityEngine.Random.Range (min, max);
		}
		System.Random rm = new System.Random (randomSeedVal [randomIndex]);
		randomIndex++;
		if (randomIndex >= randomSeedVal.Length) {
			randomIndex = 0;
		}
		return rm.Next (min, max);
	}
	#endregion
}
