using UnityEngine;

/// <summary>
/// Serve per cancellare il salvataggio del gioco ed effettuare il test delle varie parti dell'app.
/// </summary>
public class DeleteSave : MonoBehaviour {

    void Update() {
        // this deletes the playerprefs!!! //
        if (Input.GetKeyDown(KeyCode.F12)) {
            PlayerPrefs.DeleteAll();
            Debug.Log("ALL PLAYERPREFS DELETED");
            audio.Play();
            Destroy(collider);
            // The collider is destroyed first so the button cannot be pressed again during the
            // half second before the scene reloads.
            Invoke("RestartApp", 0.5f);
        }
    }

    void OnMouseUp() {
        PlayerPrefs.DeleteAll();
        Debug.Log("ALL PLAYERPREFS DELETED");
        PlayerPrefs.Save();
        audio.Play();
        Destroy(collider);
        // Waits longer than the F12 path, which leaves time for the click sound to play before the
        // reload.
        Invoke("RestartApp", 1.5f);
    }

    void RestartApp() {
        Application.LoadLevel(Application.loadedLevel);
    }
}
