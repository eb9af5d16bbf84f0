using UnityEngine;

#pragma warning disable 0168
#pragma warning disable 0219

public class GameManager : MonoBehaviour
{
	//#########################################################################################
	//  									Fields
	//#########################################################################################
	#region Fields
	[SerializeField] MapGenerator m_MapGenerator = null;
	[SerializeField] GameObject m_MainMenu = null;
	[SerializeField] GameObject m_WinMenu = null;
	[SerializeField] GameObject m_LoseMenu = null;
	[SerializeField] GameObject m_MultipleWin = null;

	int m_Score = 0;
	bool m_CanLose = false;
	#endregion

	//#########################################################################################
	//                                      Methodes
	//#########################################################################################
	#region Private Methodes
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 tempCoord = Input.mousePosition;
			// ScreenToWorldPoint needs a depth; with a perspective camera at z -10 this lands on
			// the z 0 plane where the faces sit, and a zero direction makes the raycast a point
			// test.
			tempCoord.z = 10f;
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(tempCoord), Vector2.zero);

			OnTry(hit);
		}
	}

	/**
     * Check if PelraTix was hit
     */
	private void OnTry(RaycastHit2D _hit)
	{
		if (_hit)
		{
			// The winning face is matched only by GameObject name, so this relies on the sprite
			// asset being named "PelraTix", since MapGenerator names the object after its sprite.
			if (_hit.collider.name == "PelraTix")
				Win();
			else
				Lose();
		}
		else
			Lose();
	}

	/**
     * Display win menu
     */
	private void Win()
	{
		Debug.Log("You Win !");
		++m_Score;

		// m_Score is never reset, so only the first win shows the plain win menu and every later
		// win shows the multiple-win menu.
		if (m_Score == 1)
		{
			m_MapGenerator.Clear();
			m_WinMenu.SetActive(true);
			m_CanLose = false;
		}
		else
		{
			// Display mutliple win menu
			m_MapGenerator.Clear();
			m_MultipleWin.SetActive(true);
			m_CanLose = false;
		}
	}

	/**
     * Display lose menu
     */
	private void Lose()
	{
		// Clicks keep arriving while a menu is shown; this flag keeps menu clicks from clearing
		// the map or reopening the lose menu.
		if (m_CanLose)
		{
			m_MapGenerator.Clear();
			m_LoseMenu.SetActive(true);
			m_CanLose = false;
		}
	}
	#endregion

	#region Public Methodes
	public void Play()
	{
		m_MainMenu.SetActive(false);
		m_MapGenerator.Generate();
		m_CanLose = true;
	}

	public void TryAgain()
	{
		m_WinMenu.SetActive(false);
		m_LoseMenu.SetActive(false);
		m_MultipleWin.SetActive(false);
		m_MapGenerator.Generate();
		m_CanLose = true;
	}

	public void Quit()
	{
		Application.Quit();
	}
	#endregion
}
