using UnityEngine;
using UnityEngine.SceneManagement;

public class mainmenu: MonoBehaviour {
	public void Play () {
		// The delay matches the half-second fade, so loading starts once black.
		Invoke("Load",.5f);
		NeoFader.toBlack(.5f);
	}

	public void Benchmark () {
		Invoke("LoadBM",.5f);
		NeoFader.toBlack(.5f);
	}

	public void Load () {
		// Main loads at once, not asynchronously, so it does not unload enabler when it activates.
		SceneManager.LoadScene("main");
		// Additive, so enabler loads alongside main.
		SceneManager.LoadScene("enabler", LoadSceneMode.Additive);
	}

	public void LoadBM () {
		SceneManager.LoadSceneAsync("benchmark");
	}

	public void Quit () {
		Application.Quit ();
	}
}
