/*
 * Shows a settings screen drawn with immediate-mode GUI. Back reactivates the snake object and
 * hides this one. Music toggles a list of five buttons, and each button plays one clip from
 * arr_audio through the AudioSource on the camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class setting_scene : MonoBehaviour
{

    [Range(0, 1000)]
    public int width = 156;
    [Range(0, 1000)]
    public int height = 56;
    [Range(0, 1000)]
    public int font_size = 32;
    public int padding_left = 30;
    public int padding_top = 100;

    public bool show_music;


    public GameObject snake;
    public GameObject camera;

    AudioSource sound;

    public List<AudioClip>arr_audio;

    void Start()
    {
        // The AudioSource is fetched once here, so camera must carry one before Start runs.
        sound = camera.GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }
    void OnGUI()
    {
        GUI.skin.button.fontSize = font_size;
        if (GUI.Button(new Rect(10, 10, width, height), "Back"))
        {
            snake.SetActive(true);
            gameObject.SetActive(false);
        }
        if (GUI.Button(new Rect(
                    (2 * padding_left + width),
                    padding_top,
                    width,
                    height),
                    "Music"))
        {
            if (show_music) show_music = false;
            else show_music = true;
        }
        if (show_music) { 
            GUI.skin.button.fontSize = 18;
            // i runs from 1 to 5 and picks arr_audio[i-1], so at least five clips are needed. With
            // the default values, the first button's y is 0.2·1·100 + 100 + 56 = 176.
            for (int i = 1; i < 6; i++) { 
                if (GUI.Button(new Rect(
                            (2 * padding_left + width),
                            0.2f * i * padding_top + padding_top + i * height,
                            width,
                            height),
                            arr_audio[i-1].name ))
                {
                    sound.clip = arr_audio[i-1];
                    sound.Play();
                }
            }
        }
    }
}
