// Stand-in for the EasyTouch asset (HedgehogTeam.EasyTouch.BaseFinger and Gesture): what a gesture event reports. Not EasyTouch itself.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class BaseFinger
    {
        public int touchCount;
        public Vector2 position;
        public bool isOverGui;
    }

    public class Gesture : BaseFinger
    {
        /// <summary>How far the two fingers moved apart or together, always positive.</summary>
        public float deltaPinch;
    }
}
