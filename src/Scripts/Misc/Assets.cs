/*
 * Scene singleton that holds inspector-assigned prefabs, materials, particle systems, audio and
 * level data, which other code reads directly or looks up by name. The lookups scan arrays
 * linearly, comparing Unity object names, and log an error on a miss. On a miss the level lookups
 * return null and the ball lookups fall back to the first array entry, so callers of the level
 * lookups must handle null.
 */
using UnityEngine;

public class Assets : MonoSingleton<Assets>
{
	[Header("Level")]
	public Material wallMaterial;
	public Material bouncyWallMaterial;
	public Material maskShader;
	public Material smashyWallMaterialClean;
	public Material smashyWallMaterialCracked;
	public Material smashyWallMaterialVCracked;

	public LevelPiece startPiecePrefab;
	public LevelPiece endPiecePrefab;
	public CheckPoint checkpointPrefab;
	public Finishline finishlinePrefab;

	[Space]
	public PlayerLineDrawer playerLinePrefab;

	public Transform deathPoint;
	public Pickup coinPickup;
	public Pickup coinPickup_Collected;

	[Header("Particles")]
	public ParticleSystem bounceParticlePrefab;
	public ParticleSystem lineBounceParticles;
	public ParticleSystem ballDeathParticles;
	public ParticleSystem ballDeathBlastParticles;
	public ParticleSystem wallSmashParticles;
	public ParticleSystem spawnInParticles;
	public ParticleSystem winLevelParticles;
	public ParticleSystem pickupParticles;
	public ParticleSystem bouncyWallParticles;

	[Header("Gif Share")]
	public GifShareMessage GifSharePopup;

	[Header("Levels")]
	public LevelThemedElement levelThemeObject;

	/// <summary>
	/// Private, so these levels are reached only through the name lookups below.
	/// </summary>
	[SerializeField] private SetLevel[] setLevelPrefabs;
	[SerializeField] private SetLevel[] communityLevelPrefabs;
	public ProceduralLevel proceduralLevelPrefab;
	public MarathonModePieces marathonPiecesData;
	public SurvivalLevel survivalLevelPrefab;

	public SwitchingLevel switchingLevelPrefab;

	public ColorMatchLevel colorMatchLevelPrefab;

	[Header("Level Pieces")]
	public LevelPiece[] levelPieces;

	[Header("Survival Obstacles")]
	public SurvivalObstacle[] survivalObstacles;

	[Header("Player Balls")]
	public Ball[] playerBalls;
	public RectTransform[] uiBalls;

	[Header("Audio")]
	public AudioClip musicTrack;
	public AudioClip[] sfx;

	/// <summary>
	/// Matches the prefab's object name exactly; null slots in the array are skipped, and the first
	/// match wins if names repeat.
	/// </summary>
	public SetLevel LoadSetLevelByName(string name)
	{
		for (int i = 0; i < setLevelPrefabs.Length; i++)
		{
			if (setLevelPrefabs[i] != null && setLevelPrefabs[i].name == name)
			{
				return setLevelPrefabs[i];
			}
		}

		Debug.LogError("Set Level \"" + name + "\" could not be found");
		return null;
	}

	public SetLevel LoadCommunityLevelByName(string name)
	{
		for (int i = 0; i < communityLevelPrefabs.Length; i++)
		{
			if (communityLevelPrefabs[i] != null && communityLevelPrefabs[i].name == name)
			{
				return communityLevelPrefabs[i];
			}
		}

		Debug.LogError("Community Level \"" + name + "\" could not be found");
		return null;
	}

	/// <summary>
	/// Matches each ball prefab's name against character.prefabName. On a miss it returns
	/// playerBalls[0] instead of null, so a wrong name shows the default ball rather than failing.
	/// </summary>
	public Ball GetBallPrefab(DCharacter character)
	{
		for (int i = 0; i < playerBalls.Length; i++)
		{
			if (playerBalls[i].name == character.prefabName)
				return playerBalls[i];
		}

		Debug.LogError("COULD NOT RETREIVE BALL PREFAB");
		return playerBalls[0];
	}


	/// <summary>
	/// Same name match as GetBallPrefab but over the UI ball array, also falling back to the first
	/// entry.
	/// </summary>
	public RectTransform GetUIBall(DCharacter character)
	{
		for (int i = 0; i < uiBalls.Length; i++)
		{
			if (uiBalls[i].name == character.prefabName)
				return uiBalls[i];
		}

		Debug.LogError("COULD NOT RETREIVE UI BALL PREFAB");
		return uiBalls[0];
	}
}
