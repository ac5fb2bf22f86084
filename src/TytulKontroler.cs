/*
 * Title screen handler whose MainMenu loads the MainMenu scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TytulKontroler : MonoBehaviour {

	
	public void MainMenu()
	{
		SceneManager.LoadScene("MainMenu");
	}
}
