using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0168
#pragma warning disable 0219

public class MapGenerator : MonoBehaviour
{
	//#########################################################################################
	//  									Fields
	//#########################################################################################
	#region Fields
	public int m_FaceNumber = 100;

	GameObject m_PelraTix;
	List<GameObject> m_Faces;
	List<GameObject> m_Spawner;
	#endregion

	//#########################################################################################
	//                                      Methodes
	//#########################################################################################
	#region Private Methodes
	// Start is called before the first frame update
	void Start()
	{
		// Generate and Clear use these lists, so they must not be called before Start has run.
		m_Faces = new List<GameObject>();
		m_Spawner = new List<GameObject>();
	}

	/**
	 * Generate map
	 */
	public void Generate()
	{
		Clear();

		// Spawn spots are consumed as faces are placed, so the list is refilled from the child
		// transforms on every round.
		m_Spawner.Clear();
		foreach (Transform child in transform)
		{
			m_Spawner.Add(child.gameObject);
		}

		LoadFaces();
	}

	public void Clear()
	{
		foreach (GameObject face in m_Faces)
		{
			Destroy(face);
		}
		m_Faces.Clear();

		Destroy(m_PelraTix);
	}

	// Update is called once per frame
	void Update()
	{

	}

	/**
     * Load and spawn the enemy faces
     */
	private void LoadFaces()
	{
		// Loads every sprite under Faces, subfolders included, then leaves out the special sprite
		// in Faces/Xav so that no ordinary face is named like PelraTix.
		Sprite[] sprites = Resources.LoadAll<Sprite>("Faces");
		sprites = System.Array.FindAll(sprites, _sprite => _sprite.name != "PelraTix");

		// Each face plus the special face takes one spawn spot, so this needs at least
		// m_FaceNumber + 1 children; with the default 100 that is 101.
		for (int i = 0; i < m_FaceNumber; ++i)
		{
			int ind = Random.Range(0, sprites.Length);

			InstantiateFaces(sprites[ind]);
		}

		SpawnPelraTix();
	}

	/**
	 * Instantiate faces and place them with a random rotation
	 */
	void InstantiateFaces(Sprite _sprite)
	{
		if (_sprite != null)
		{
			// Instantiate gameObject
			GameObject tempFace = new GameObject(_sprite.name);
			SpriteRenderer rend = tempFace.AddComponent<SpriteRenderer>();
			// Set Sprite
			rend.sprite = _sprite;

			// Get random position
			tempFace.transform.position = GetValidPosition();

			// Random rotation
			tempFace.transform.Rotate(0f, 0f, Random.Range(0f, 360f));

			// Resize at random scale
			float randomScale = Random.Range(0.2f, 0.4f);
			tempFace.transform.localScale = new Vector3(randomScale, randomScale, 1f);



			// Add collider
			tempFace.AddComponent<PolygonCollider2D>();

			m_Faces.Add(tempFace);
		}
	}

	Vector2 GetValidPosition()
	{
		int i = Random.Range(0, m_Spawner.Count);
		Vector2 pos = m_Spawner[i].transform.position;
		// Removing the used spot means no two faces ever share a position.
		m_Spawner.RemoveAt(i);

		return pos;
	}

	/**
	 * Spawn PelraTix in a spawner
	 */
	void SpawnPelraTix()
	{
		Sprite pelratixSprite = Resources.Load<Sprite>("Faces/Xav/PelraTix");

		// Instanciate gameObject
		m_PelraTix = new GameObject(pelratixSprite.name);
		SpriteRenderer rend = m_PelraTix.AddComponent<SpriteRenderer>();
		// Set Sprite
		rend.sprite = pelratixSprite;

		m_PelraTix.transform.Rotate(0f, 0f, Random.Range(0f, 360f));

		// Resize at random scale
		float randomScale = Random.Range(0.1f, 0.3f);
		m_PelraTix.transform.localScale = new Vector3(randomScale, randomScale, 1f);

		// Get random position
		Vector3 pos = GetValidPosition();
		// Moving it toward the camera keeps it drawn over faces at z 0, and the raycast then
		// returns it first where it overlaps them.
		pos.z = -0.1f;
		m_PelraTix.transform.position = pos;

		// Add collider
		m_PelraTix.AddComponent<PolygonCollider2D>();
	}
	#endregion
}
