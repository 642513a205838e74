using UnityEngine;

[System.Serializable]
public class ObstacleSpawner : MonoBehaviour {

	public bool pauseSpawning;
	public GameObject[] obstaclePrefabs;
	public float[] obstacleChances;
	public float[] obstaclesDistanceChanges;	
	public float[] obstaclesNewChances;	
	public float obstacleSpawnFrequency;		
	public int obstacleCount;		
	[System.NonSerialized]		
	public static int globalObstacleCount;			
	public int maximumObstaclesAtOnce;		
	public float delay;								

	// 생성자: obstacleSpawnFrequency를 기본값(1f)으로 초기화
	public ObstacleSpawner()
	{
		obstacleSpawnFrequency = 1f;
	}

	// 초기화 로직: 시작 시 delay를 1초로 설정
	public virtual void Start()
	{
		delay = 1f;
	}

	// 매 프레임마다 pauseSpawning 상태에 따라 장애물 생성 및 현재 개수 갱신
	public virtual void Update()
	{
		if (pauseSpawning) return;
		SpawnObstacle();
		obstacleCount = globalObstacleCount;
	}

	// 일정 간격(obstacleSpawnFrequency)으로 장애물을 생성
	public virtual void SpawnObstacle()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}

		delay = obstacleSpawnFrequency;

		// The limit is checked after the timer resets, so a capped spawner still waits a full
		// interval before trying again.
		if (globalObstacleCount < maximumObstaclesAtOnce)
		{
			Object.Instantiate(RandomObstaclePrefab(), RandomMeteorPosition(), transform.rotation);
			globalObstacleCount++;
		}
	}

	// 장애물 생성 위치를 랜덤 계산: x ∈[-8,8], y ∈ [-5,5], z는 현재 위치 고정
	public virtual Vector3 RandomMeteorPosition()
	{
		// Random.value is in [0,1], so 16x−8 gives x from −8 to 8.
		return new Vector3(Random.value * 16f - 8f, Random.value * 10f - 5f, transform.position.z);
	}

	// 확률 배열을 기반으로 장애물 프리팹을 랜덤 선택
	public virtual GameObject RandomObstaclePrefab()
	{
		GameObject result = null;
		float total = 0;
		foreach (float chance in obstacleChances) total += chance;

		float rnd = Random.value * total;
		for (int i = 0, n = obstacleChances.Length; i < n; i++)
		{
			// Walks the cumulative weights. For example, with chances {3, 1}, a roll below 3 picks
			// the first prefab and a roll from 3 to 4 picks the second.
			if (rnd < obstacleChances[i])
			{
				result = obstaclePrefabs[i];
				break;
			}
			else rnd -= obstacleChances[i];
		}
		return result;
	}
}
