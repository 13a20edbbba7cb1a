/*
 * Spawns a level's enemies wave by wave from inspector data indexed by Constants.selectedLevel,
 * and tracks kills to decide when to start the next wave or finish the level. Start counts the
 * level's enemies, shows that count and opens the first wave. StartNewWave advances currentWave
 * and launches InstantiateNewWave, which spawns the wave's enemies one at a time, each after its
 * own delay. OnEnemyDeath is called per kill and refreshes the HUD count. Once every enemy of the
 * current wave has died, it either schedules the next wave or reports that the level is complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemyWaveSystem : MonoBehaviour
{
	public List<Transform> EnemySpawningPos;
	public int TotalWavesThisLevel = 1;
	public int TotalEnemiesThisWave = 1;
	/// <summary>
	/// Starts at -1 so the first StartNewWave, which increments before reading, lands on wave 0.
	/// </summary>
	public int currentWave = -1;
	public float NextWaveDelay = 2f;

	/// <summary>
	/// Indexed directly by Constants.selectedLevel, so entry order must follow the level numbers.
	/// </summary>
	public List<TotalEnemiesPerLevel> _EnemiesPerLevel;

	public int EnemiesAllowedAtATime=2;
	private int TotalEnemiesThisLevel;
	public GameObject Enemy3DHealth;  
	enum EnemyDifficultyLevel
	{
		Easy,
		Medium,
		Hard
	}
	private EnemyDifficultyLevel _currentEnemyDifficulty;
	/// <summary>
	/// Counts enemies of the current wave not spawned yet, not enemies still alive;
	/// InstantiateNewWave derives the next spawn index from it.
	/// </summary>
	private int RemainingEnemies;
	/// <summary>
	/// Counts kills in the current wave only; StartNewWave resets it, and it is compared with
	/// TotalEnemiesThisWave.
	/// </summary>
	private int DestroyedEnemies;
	private int DestroyedEnemiesThisLevel;
	public Transform PlayerSpawnPoint;
	[System.Serializable]
	public class TotalEnemiesPerLevel
	{
		public string Levelno;
		public List<EnemyWaves> EnemyWavesPerLevel;
		public GameObject Boss;
        public GameObject EnemyToBeUnlocked;
	}
	[System.Serializable]
	public class EnemyWaves
	{
		public string Waveno;
		public List<EnemyWithPos> Enemies;
	}
    [System.Serializable]
	public class EnemyWithPos
	{
		public GameObject _Enemy;
		/// <summary>
		/// Parsed as an int index into EnemySpawningPos; -1 picks spawn point 2 instead.
		/// </summary>
		public string EnemySpawnPos;
        public float SpawnDelay;
	}
    // Use this for initialization
    void Start()
    {
        SingletonForScripts<References>.Instance.InstantiatePlayer();
        SingeltonBase<AdsManager>.Instance.RequestForAd();
        DestroyedEnemies = 0;
		// Must be set before DecideTotalEnemiesThisLevel, whose loop runs over this many waves;
		// StartNewWave comes last because it needs currentWave still at -1 and the counts already
		// in place.
		TotalWavesThisLevel = _EnemiesPerLevel[Constants.selectedLevel].EnemyWavesPerLevel.Count;
		DecideTotalEnemiesThisLevel ();
		UpdateEnemyCount ();
		StartNewWave ();
		Time.timeScale = 1;

	}
	/// <summary>
	/// Counts the boss as one enemy plus every entry of every wave, e.g. a boss with waves of 3 and
	/// 4 enemies gives 8. It adds to the field without resetting it, so it relies on being called
	/// once per level.
	/// </summary>
	void DecideTotalEnemiesThisLevel()
	{
		if (_EnemiesPerLevel [Constants.selectedLevel].Boss)
		{
			TotalEnemiesThisLevel++;
		}
		for (int i = 0; i < TotalWavesThisLevel; i++) {
			for (int j = 0; j < _EnemiesPerLevel [Constants.selectedLevel].EnemyWavesPerLevel[i].Enemies.Count; j++) {
				TotalEnemiesThisLevel++;
			}
		}
	}
	/// <summary>
	/// Advances to the next wave and reads its entry count; on the last wave a further call would
	/// index past the list.
	/// </summary>
	void UpdateTotalEnemyThisWave () 
	{
		currentWave++;
		TotalEnemiesThisWave = _EnemiesPerLevel [Constants.selectedLevel].EnemyWavesPerLevel[currentWave].Enemies.Count;
	}
	/// <summary>
	/// While the overlay check returns true, the game is paused through timeScale 0 and the check
	/// is scheduled again 2 seconds later; when it returns false nothing further is done and
	/// timeScale is not restored here.
	/// </summary>
	IEnumerator checkIfCPOn (float wait)
	{
		yield return new WaitForSeconds(wait);
		if (FindObjectOfType<TapdaqUIManager> ().isCpOrRateUsOn ()) 
		{
			Time.timeScale = 0;
			StartCoroutine (checkIfCPOn (2f));
		} 
		else 
		{
			yield return null;
		}
	}
	void Update () {
    }
	/// <summary>
	/// Random.Range on ints excludes the upper bound, so randNo is 1 to 100 and each band covers
	/// the values below its limit, e.g. for levels 3 and 4, 1–59 gives Easy and 60–99 Medium. A
	/// value that no branch matches keeps the previous difficulty.
	/// </summary>
	void DecideEnemyDifficulty()
	{
		int randNo = Random.Range (1, 101);
		if (Constants.selectedLevel < 3) 
		{
			if (randNo < 60) 
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Easy; //60
			}
		} 
		else if (Constants.selectedLevel < 5) 
		{
			if (randNo < 60) 
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Easy; //60
			} 
			else if(randNo < 100) 
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Medium; //40
			}

		} 
		else if(Constants.selectedLevel < 8)
		{
			if (randNo < 40) 
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Easy; //40
			} 
			else if(randNo < 80)
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Medium; //40
			}
			else if(randNo < 100)
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Hard; //20
			}
		}
		else if(Constants.selectedLevel < 13)
		{
			if (randNo < 30) 
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Easy; //30
			} 
			else if(randNo < 70)
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Medium; //40
			}
			else if(randNo < 100)
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Hard; //30
			}
		}
		else if(Constants.selectedLevel < 18)
		{
			if (randNo < 20) 
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Easy; //20
			} 
			else if(randNo < 60)
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Medium; //40
			}
			else if(randNo < 100)
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Hard; //40
			}
		}
		else
		{
			if (randNo < 15) 
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Easy;
			} 
			else if(randNo < 50)
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Medium;
			}
			else if(randNo < 100)
			{
				_currentEnemyDifficulty = EnemyDifficultyLevel.Hard; //50
			}
		}
	}
	void InstantiateEnemy()
	{
		DecideEnemyDifficulty ();
        GameObject NewEnemy = null;
		if (NewEnemy.GetComponent<EnemyMovement>())
		{
			NewEnemy.GetComponent<EnemyMovement>().isSpawnedFromRightSide = false;
		}
		else if (NewEnemy.GetComponent<AnimalController>())
		{
			NewEnemy.GetComponent<AnimalController>().isSpawnedFromRightSide = false;
		}
		RemainingEnemies--;
	}
	void StartNewWave()
	{
		RemainingEnemies = 0;
		DestroyedEnemies = 0;
		UpdateTotalEnemyThisWave ();
		// RemainingEnemies must hold the new wave's size before the coroutine starts, since the
		// spawn index is TotalEnemiesThisWave - RemainingEnemies.
		RemainingEnemies = TotalEnemiesThisWave;
		StartCoroutine(InstantiateNewWave ());
	} 
	/// <summary>
	/// Spawns one enemy per run and restarts itself for the next, so a wave of 3 reads entries 0, 1
	/// and 2 as RemainingEnemies falls 3, 2, 1, waiting each entry's SpawnDelay first. The chain
	/// stops once RemainingEnemies reaches 0, which is what the check against TotalEnemiesThisWave
	/// works out to.
	/// </summary>
	IEnumerator InstantiateNewWave()
	{
        yield return new WaitForSeconds(_EnemiesPerLevel[Constants.selectedLevel].EnemyWavesPerLevel[currentWave].Enemies[TotalEnemiesThisWave - RemainingEnemies].SpawnDelay);
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase._ZombieWaveSound);
        
        
        GameObject NewEnemy = null;
        int EnemyPos = System.Convert.ToInt32(_EnemiesPerLevel[Constants.selectedLevel].EnemyWavesPerLevel[currentWave].Enemies[TotalEnemiesThisWave - RemainingEnemies].EnemySpawnPos);
        if (!EnemyPos.Equals(-1))
        {
            NewEnemy = Instantiate(_EnemiesPerLevel[Constants.selectedLevel].EnemyWavesPerLevel[currentWave].Enemies[TotalEnemiesThisWave - RemainingEnemies]._Enemy, EnemySpawningPos[EnemyPos].position, EnemySpawningPos[EnemyPos].rotation);
        }
        else
        {
            NewEnemy = Instantiate(_EnemiesPerLevel[Constants.selectedLevel].EnemyWavesPerLevel[currentWave].Enemies[TotalEnemiesThisWave - RemainingEnemies]._Enemy, EnemySpawningPos[2].position, EnemySpawningPos[2].rotation);

        }
		// GetComponent returns null when the spawned prefab lacks EnemyAttackManager, so every
		// wave entry's prefab needs one.
		NewEnemy.GetComponent<EnemyAttackManager>().shouldMove = true;

		RemainingEnemies--;

		if (TotalEnemiesThisWave - RemainingEnemies == TotalEnemiesThisWave) 
		{
			yield return null;
		} 
		else 
		{
			StartCoroutine (InstantiateNewWave ());
		}
	}
	IEnumerator SpawnLeftEnemy(float _wait)
	{
		yield return new WaitForSeconds (_wait);
	}
	IEnumerator SpawnRightEnemy(float _wait)
	{
		yield return new WaitForSeconds (_wait);
	}
	public void OnEnemyDeath()
	{
		DestroyedEnemies++;
		DestroyedEnemiesThisLevel++;
		UpdateEnemyCount();
		if (DestroyedEnemies.Equals(TotalEnemiesThisWave))
		{
			// currentWave + 1 equal to the wave count means the final wave is done; e.g. with 3
			// waves, the last kill of wave index 2 ends the level.
			if ((currentWave + 1).Equals(TotalWavesThisLevel))
			{
				SingletonForScripts<References>.Instance.ShowLevelComplete(2);
			}
			else
			{
				// Invoke finds StartNewWave by name, so renaming that method breaks wave
				// progression without a compile error.
				Invoke("StartNewWave",NextWaveDelay);
			}
				
		}
	}
	/// <summary>
	/// Clamps the displayed remaining count at 0. The kills are counted over the whole level, since
	/// DestroyedEnemies starts again with each wave.
	/// </summary>
	public void UpdateEnemyCount()
	{
		if(TotalEnemiesThisLevel - DestroyedEnemiesThisLevel <= 0)
			SingletonForScripts<References>.Instance._hud.RemainingNoEnemies(0, TotalEnemiesThisLevel);
		else
			SingletonForScripts<References>.Instance._hud.RemainingNoEnemies(TotalEnemiesThisLevel - DestroyedEnemiesThisLevel, TotalEnemiesThisLevel);
	}
}
