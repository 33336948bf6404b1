/*
 * Runs a settings screen with ten on/off options, each stored as a PlayerPrefs integer, where 1
 * means on. Each option has two GUI elements, and only the one matching the stored value sits on
 * screen. Start reads every value and places the matching element. Update swaps the elements and
 * writes the new value when a touch begins on one of them. The screen returns to "menu" either
 * through a back button (touch begins and ends on it) or through the Escape key.
 */
using System;
using UnityEngine;
[Serializable]
public class settings : MonoBehaviour {
    public GUIElement back;
    /// <summary>
    /// Set to "back" only when a touch begins on the back button, so that releasing over it counts
    /// only if the press also started there.
    /// </summary>
    string whatButtonIsTouched = string.Empty;
    /// <summary>
    /// The back button's normal texture, cached in Start so it can be restored after the pressed
    /// texture was shown.
    /// </summary>
    Texture2D backTexture;
    public Texture2D backTextureActive;
    public GUIElement one_headlight_on;
    public GUIElement one_headlight_off;
    public GUIElement red_lights_on;
    public GUIElement red_lights_off;
    public GUIElement music_on;
    public GUIElement music_off;
    public GUIElement sound_on;
    public GUIElement sound_off;
    public GUIElement dust_on;
    public GUIElement dust_off;
    public GUIElement plants_on;
    public GUIElement plants_off;
    public GUIElement antialiasing_on;
    public GUIElement antialiasing_off;
    public GUIElement speedometer_on;
    public GUIElement speedometer_off;
    public GUIElement opp_cam_on;
    public GUIElement opp_cam_off;
    public GUIElement damage_on;
    public GUIElement damage_off;
    GameObject samples_arr;
    /// <summary>
    /// Transform.position returns a Vector3 struct copy, so the changed copy must be assigned back
    /// for the move to take effect.
    /// </summary>
    void SetY (Component target, float y) {
      Vector3 position = target.transform.position;
      position.y = y;
      target.transform.position = position;
    }
    public void Start () {
      // Must run before any touch ends, because the touch-ended branch writes this value back onto
      // the back button.
      backTexture = (Texture2D)back.guiTexture.texture;
      // GetInt returns 0 for a missing key, so on first run every option shows as off. A y of 0
      // puts the element on screen, and -10 puts it far below the 0 to 1 viewport range GUI
      // elements use, which also keeps it out of HitTest.
      if (PlayerPrefs.GetInt("one_headlight") == 1) {
        SetY(one_headlight_off, -10);
        SetY(one_headlight_on, 0);
      } else {
        SetY(one_headlight_on, -10);
        SetY(one_headlight_off, 0);
      }
      if (PlayerPrefs.GetInt("red_lights") == 1) {
        SetY(red_lights_off, -10);
        SetY(red_lights_on, 0);
      } else {
        SetY(red_lights_on, -10);
        SetY(red_lights_off, 0);
      }
      if (PlayerPrefs.GetInt("music") == 1) {
        SetY(music_off, -10);
        SetY(music_on, 0);
      } else {
        SetY(music_on, -10);
        SetY(music_off, 0);
      }
      if (PlayerPrefs.GetInt("sound") == 1) {
        SetY(sound_off, -10);
        SetY(sound_on, 0);
      } else {
        SetY(sound_on, -10);
        SetY(sound_off, 0);
      }
      if (PlayerPrefs.GetInt("dust") == 1) {
        SetY(dust_off, -10);
        SetY(dust_on, 0);
      } else {
        SetY(dust_on, -10);
        SetY(dust_off, 0);
      }
      if (PlayerPrefs.GetInt("plants") == 1) {
        SetY(plants_off, -10);
        SetY(plants_on, 0);
      } else {
        SetY(plants_on, -10);
        SetY(plants_off, 0);
      }
      if (PlayerPrefs.GetInt("antialiasing") == 1) {
        SetY(antialiasing_off, -10);
        SetY(antialiasing_on, 0);
      } else {
        SetY(antialiasing_on, -10);
        SetY(antialiasing_off, 0);
      }
      if (PlayerPrefs.GetInt("speedometer") == 1) {
        SetY(speedometer_off, -10);
        SetY(speedometer_on, 0);
      } else {
        SetY(speedometer_on, -10);
        SetY(speedometer_off, 0);
      }
      if (PlayerPrefs.GetInt("opp_cam") == 1) {
        SetY(opp_cam_off, -10);
        SetY(opp_cam_on, 0);
      } else {
        SetY(opp_cam_on, -10);
        SetY(opp_cam_off, 0);
      }
      if (PlayerPrefs.GetInt("damage") == 1) {
        SetY(damage_off, -10);
        SetY(damage_on, 0);
      } else {
        SetY(damage_on, -10);
        SetY(damage_off, 0);
      }
      samples_arr = GameObject.Find("sound");
    }
    public void Update () {
      // Only the first touch is read. Its Began and Ended phases are handled separately, so a
      // press is acted on when it starts and the back button only when it ends.
      if (Input.touchCount > 0 ){
        if (Input.GetTouch(0).phase == TouchPhase.Began ){
          // The back button only highlights here. Leaving the screen waits for the same touch to
          // end over it.
          if (back.HitTest(Input.GetTouch(0).position)) {
            whatButtonIsTouched = "back";
            back.guiTexture.texture = backTextureActive;
          }
          // Tapping the visible off element stores 1 and swaps in the on element. The else-if
          // matters when a pair shares a screen spot: without it, the freshly raised on element
          // would be hit by the same touch and switched straight back. Every option below follows
          // this pattern.
          if (one_headlight_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("one_headlight",1);
            SetY(one_headlight_off, -10);
            SetY(one_headlight_on, 0);
          } else if (one_headlight_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("one_headlight",0);
            SetY(one_headlight_off, 0);
            SetY(one_headlight_on, -10);
          }
          if (red_lights_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("red_lights",1);
            SetY(red_lights_off, -10);
            SetY(red_lights_on, 0);
          } else if (red_lights_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("red_lights",0);
            SetY(red_lights_off, 0);
            SetY(red_lights_on, -10);
          }
          if (music_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("music",1);
            SetY(music_off, -10);
            SetY(music_on, 0);
          } else if (music_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("music",0);
            SetY(music_off, 0);
            SetY(music_on, -10);
          }
          if (sound_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("sound",1);
            SetY(sound_off, -10);
            SetY(sound_on, 0);
          } else if (sound_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("sound",0);
            SetY(sound_off, 0);
            SetY(sound_on, -10);
          }
          if (dust_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("dust",1);
            SetY(dust_off, -10);
            SetY(dust_on, 0);
          } else if (dust_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("dust",0);
            SetY(dust_off, 0);
            SetY(dust_on, -10);
          }
          if (plants_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("plants",1);
            SetY(plants_off, -10);
            SetY(plants_on, 0);
          } else if (plants_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("plants",0);
            SetY(plants_off, 0);
            SetY(plants_on, -10);
          }
          if (antialiasing_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("antialiasing",1);
            SetY(antialiasing_off, -10);
            SetY(antialiasing_on, 0);
          } else if (antialiasing_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("antialiasing",0);
            SetY(antialiasing_off, 0);
            SetY(antialiasing_on, -10);
          }
          if (speedometer_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("speedometer",1);
            SetY(speedometer_off, -10);
            SetY(speedometer_on, 0);
          } else if (speedometer_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("speedometer",0);
            SetY(speedometer_off, 0);
            SetY(speedometer_on, -10);
          }
          if (opp_cam_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("opp_cam",1);
            SetY(opp_cam_off, -10);
            SetY(opp_cam_on, 0);
          } else if (opp_cam_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("opp_cam",0);
            SetY(opp_cam_off, 0);
            SetY(opp_cam_on, -10);
          }
          if (damage_off.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("damage",1);
            SetY(damage_off, -10);
            SetY(damage_on, 0);
          } else if (damage_on.HitTest(Input.GetTouch(0).position)){
            PlayerPrefs.SetInt("damage",0);
            SetY(damage_off, 0);
            SetY(damage_on, -10);
          }
        }
        // Ended is checked separately from Began, so a touch that starts and ends in one frame can
        // trigger both branches.
        if (Input.GetTouch(0).phase == TouchPhase.Ended){
          // Example: pressing back and sliding off before release leaves whatButtonIsTouched as
          // "back", but HitTest fails, so nothing loads. Starting a press elsewhere and releasing
          // on back fails the string check.
          if (back.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "back") {
            // Every GUITexture in the scene is moved to y = 100, far above the viewport, clearing
            // the screen before the loading object appears.
            foreach (GUITexture item in FindObjectsOfType(typeof(GUITexture))) {
              SetY(item, 100);
            }
            // The "loading" resource is instantiated while the menu scene loads asynchronously in
            // the background.
            Instantiate(Resources.Load("loading"));
            Application.LoadLevelAsync("menu");                        
          }
          // Reset on every touch end, whatever was hit, so a stale "back" cannot carry over to the
          // next touch.
          whatButtonIsTouched = string.Empty;
          back.guiTexture.texture = backTexture;          
        }
      }
      if (Input.GetKeyUp(KeyCode.Escape)) {
        // The click plays only when the stored sound option is 1. Calling Stop before Play
        // restarts the clip from the beginning if it is already playing.
        if (PlayerPrefs.GetInt("sound") == 1) {      
          GameObject.Find("click1").audio.Stop();
          GameObject.Find("click1").audio.Play();
        }
        // Same exit as the back button, but with no touch required.
        foreach (GUITexture item in FindObjectsOfType(typeof(GUITexture))) {
          SetY(item, 100);
        }
        Instantiate(Resources.Load("loading"));
        Application.LoadLevelAsync("menu");
      }
    }     
  
}
