/*
 * Deactivates each GameObject in DeactWhenStart once, in Start; later changes to the list have no
 * effect.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class DisactUI : MonoBehaviour {
   public List<GameObject> DeactWhenStart;
   void Start () {
      for(int i = 0; i<DeactWhenStart.Count; i++){
         DeactWhenStart[i].gameObject.SetActive(false);
      }
   }

}
