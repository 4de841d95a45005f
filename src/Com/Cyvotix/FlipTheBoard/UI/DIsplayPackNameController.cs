/*
 * Shows only the label for the current level pack. Awake maps pack names to label objects, and
 * each OnEnable hides them all before enabling the one named by UIManager.CurrentLevelPackName.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class DIsplayPackNameController : MonoBehaviour
    {
        public GameObject cityName;
        public GameObject factoryName;
        public GameObject labName;

        private Dictionary<string, GameObject> _packNames;

        void Awake()
        {
            _packNames = new Dictionary<string, GameObject>();
            _packNames["City"] = cityName;
            _packNames["Factory"] = factoryName;
            _packNames["Laboratory"] = labName;

        }
        
        public void OnEnable()
        {
            foreach (var entry in _packNames)
            {
                entry.Value.Disable();
            }
            
            // A name other than City, Factory or Laboratory throws KeyNotFoundException, after all
            // labels have already been hidden.
            _packNames[MonoSingleton<UIManager>.Instance.CurrentLevelPackName].Enable();
        }
    }
}
