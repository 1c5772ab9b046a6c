/*
 * When an object on layer 8 enters, plays a random clip from sounds; indices 0 and 3 play at full
 * volume, 1 and 2 at 0.6, and any others keep the last volume.
 */
using UnityEngine;

public class MG_1_1_SoundTrigger : MonoBehaviour {

    public AudioClip[] sounds;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.layer == 8)
        {
            int rand = Random.Range(0, sounds.Length);

            switch (rand)
            {
                case 0: audio.volume = 1.0f; break;
                case 1: audio.volume = 0.6f; break;
                case 2: audio.volume = 0.6f; break;
                case 3: audio.volume = 1.0f; break;
            }

            audio.PlayOneShot(sounds[rand]);
        }
    }
}
