/*
 * Marks a clickable collider with the menu option it stands for.
 */
using UnityEngine;

    public class ButtonsCollider : MonoBehaviour {
        public enum idOption:int { worlds, btnYes, btnNo, nextLevel, prevLevel }
        public idOption option;
    }
