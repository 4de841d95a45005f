/*
 * Switches scene backgrounds by level pack name, or back to the menu. Awake maps pack names to
 * background objects, and both coroutines wait for the end of the frame before disabling every
 * pack background and enabling the requested one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBackgroundController : MonoBehaviour {
    public GameObject menuBackground;
    public GameObject cityBackground;
    public GameObject factoryBackground;
    public GameObject labBackground;

    private IDictionary<string, GameObject> _backgrounds;

    void Awake() {
        _backgrounds = new Dictionary<string, GameObject>();
        _backgrounds["City"] = cityBackground;
        _backgrounds["Factory"] = factoryBackground;
        _backgrounds["Laboratory"] = labBackground;
    }

   
    /// <summary>
    /// Both show methods are iterator methods, so they do nothing unless run with StartCoroutine.
    /// </summary>
    public IEnumerator ShowGameBackground(string levelPackName) {
         yield return new WaitForEndOfFrame();
        DisableAllBackgrounds();
        menuBackground.Disable();
        // An unknown pack name throws KeyNotFoundException after all backgrounds, the menu one
        // included, have already been hidden.
        _backgrounds[levelPackName].Enable();
    }

    public IEnumerator ShowMenuBackground() {
        yield return new WaitForEndOfFrame();
        DisableAllBackgrounds();
        menuBackground.Enable();
    }
    
    private void DisableAllBackgrounds() {
        foreach (var background in _backgrounds) {
            background.Value.Disable();
        }
    }

}
